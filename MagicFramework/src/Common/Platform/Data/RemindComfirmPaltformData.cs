/*
 * Reminder confirmation payload of six string fields; the full constructor copies each argument
 * into the field of the same name.
 */
namespace MagicFramework.Common.Platform.Data
{
    /// <summary>
    /// 提醒确认的数据
    /// </summary>
    public class RemindComfirmPaltformData
    {
        public string content;

        public string date;

        public string time; 

        public string okStr;

        public string canStr;

        public string repeat;

        public RemindComfirmPaltformData(string content,string date,string time,string okStr,string canStr,string repeat)
        {
            this.content = content;
            this.date = date;
            this.time = time;
            this.okStr = okStr;
            this.canStr=canStr;
            this.repeat=repeat;
        }

        /// <summary>
        /// Leaves every field null, for code that creates the object first and fills the fields
        /// afterwards.
        /// </summary>
        public RemindComfirmPaltformData() { }
    }
}
