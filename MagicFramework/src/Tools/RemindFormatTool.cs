/*
 * Builds a Chinese text from a repeat rule or a date part, a 12-hour time part, and the content.
 */
using System;
using System.Text;

namespace MagicFramework.Tools
{
	/// <summary>
	/// 获取提醒信息
	/// </summary>
	public class RemindFormatTool
	{
		/// <summary>
		/// 获取格式化完毕的提醒字符串
		/// </summary>
		/// <param name="repeat">重复规则</param>
		/// <param name="date1">提醒日期</param>
		/// <param name="time">提醒时间</param>
		/// <param name="content">提醒内容</param>
		/// <returns>格式化后的提醒字符串</returns>
		public static string GetFormatStr(string repeat, string date1, string time, string content)
		{
			var sb = new StringBuilder();

			// date1 and time together must match yyyyMMddHHmmss (8 digits then 6), or ParseExact
			// throws.
			var dt = DateTime.ParseExact(date1+time, "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture);

			// EVERYDAY gives 每天, W135 gives 每周135 and M15 gives 每月15号. Any other non-null rule
			// adds nothing, and null prints the full date.
			if (repeat != null)
            {
                if (repeat.StartsWith("EVERYDAY"))
                {
                    sb.Append("每天");
                }
                else if (repeat.StartsWith("W"))
                {
                    sb.Append("每周"+repeat.Substring(1));
                }
                else if (repeat.StartsWith("M"))
                {
                    sb.Append("每月" + repeat.Substring(1)+"号");
                }
            }
            else
            {
                sb.Append(dt.ToString("yyyy年MM月dd日"));
            }
			// Hour 9 gives 上午9点, 12 gives 下午12点, 15 gives 下午3点, and 0 gives 上午0点.
			sb.Append(dt.Hour < 12 ? "上午" + dt.Hour + "点" : "下午" + (dt.Hour > 12 ? dt.Hour - 12 : dt.Hour) + "点");

			// Minutes are added only when non-zero, so 15:30 gives 下午3点30分.
			if (dt.Minute != 0)
			{
				sb.Append(dt.Minute + "分");
			}

			sb.Append(content);

			return sb.ToString();
		}
	}
}
