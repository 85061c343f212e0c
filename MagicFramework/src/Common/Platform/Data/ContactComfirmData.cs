/*
 * Field-only contact confirmation payloads, plus two factories that return fixed sample records.
 * ContactComfirmPlatformData carries a type code, text and a list of PhoneInfo entries.
 * ContactComfirmUnityData carries one chosen PhoneInfo, and PlatformBase.Contact sends it to the
 * platform. ContactResultPlatformData carries only an int state.
 */
using System.Collections.Generic;



namespace MagicFramework.Common.Platform.Data
{
    ///<summary>
    ///确认联系信息
    ///</summary>
    public class ContactComfirmPlatformData {
        public int type;
        public string content;
        /// <summary>
        /// Starts as an empty list, so the factories and any caller can Add without a null check.
        /// </summary>
        public List<PhoneInfo> phoneInfos = new List<PhoneInfo>(); 

        /// <summary>
        /// 短信
        /// </summary>
        /// <returns></returns>
        public static ContactComfirmPlatformData CreateMessage()
        {
            // The message factory sets type 2 and fills content; the phone factory below sets type
            // 1 and leaves content null.
            var data = new ContactComfirmPlatformData()
            {
                content = "test fuck message", type = 2,
            };

            // Both entries share one number, so the list can hold duplicates; nothing here removes
            // them.
            var infoOne = new PhoneInfo() {name = "fuck", number = "18888888888"};
            var infoTwo = new PhoneInfo() { name = "fuck1", number = "18888888888" }; 

            data.phoneInfos.Add(infoOne);
            data.phoneInfos.Add(infoTwo);

            return data;
        }

        /// <summary>
        /// 电话
        /// </summary>
        /// <returns></returns>
        public static ContactComfirmPlatformData CreatePhone()
        {
            var data = new ContactComfirmPlatformData(){ type = 1, };

            var infoOne = new PhoneInfo() { name = "ocean", number = "18888888888" };
            var infoTwo = new PhoneInfo() { name = "ocean", number = "188889999" };
            var infoThree = new PhoneInfo() { name = "ocean1", number = "18888888899" }; 

            data.phoneInfos.Add(infoOne);
            data.phoneInfos.Add(infoTwo);
            data.phoneInfos.Add(infoThree);

            return data;
        }
    }

    public class ContactComfirmUnityData
    {
        public int type;

        public PhoneInfo phoneInfo;

        public string content;
    }

    public class ContactResultPlatformData
    {
        public int state;
    }
    
    public class PhoneInfo
    {
        public string name;

        public string number;
    }



}
