/*
 * Toothbrush prize payloads: ToothBrushPrizeData describes one prize, and
 * ToothBrushPrizePlatformData groups prizes with a begin time, a status code and a brush time.
 */
using System.Collections.Generic;

namespace MagicFramework.Common.Platform.Data
{
    public class ToothBrushPrizeData
    {
        /// <summary>
        /// 获奖id
        /// </summary>
        public string prizeId;

        /// <summary>
        /// 获奖方式
        /// </summary>
        public string prizeMode;

        /// <summary>
        /// 奖品数量
        /// </summary>
        public int prizeNumber;

        /// <summary> 
        /// 奖品类型
        /// </summary>
        public string prizeType;
    }

    public class ToothBrushPrizePlatformData
    {
        public string BeginTime;

        public List<ToothBrushPrizeData> Prizes = new List<ToothBrushPrizeData>();

        /// <summary>
        /// Defaults to 200; the Create factory sets 202 instead.
        /// </summary>
        public int RetState = 200;


        public int BrushTime = 0;

        public ToothBrushPrizePlatformData() { }

        /// <summary>
        /// Stores the caller's list itself rather than a copy, so later changes to that list show
        /// up here, and a null argument leaves Prizes null.
        /// </summary>
        public ToothBrushPrizePlatformData(List<ToothBrushPrizeData> prizes)
        {
            Prizes = prizes;
        }

        /// <summary>
        /// Returns a fixed record holding one prize with prizeNumber 5; that prize's string fields
        /// stay null.
        /// </summary>
        public static ToothBrushPrizePlatformData Create()
        {
            var data = new ToothBrushPrizeData()
            {
                prizeNumber = 5

            };

            var prizeData = new ToothBrushPrizePlatformData();
            prizeData.RetState = 202;

            prizeData.Prizes.Add(data);

            return prizeData;

        }
    }
}
