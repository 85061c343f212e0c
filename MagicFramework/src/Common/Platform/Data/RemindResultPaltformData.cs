/*
 * Reminder payloads: RemindResultPaltformData holds only an int state that defaults to 0.
 * RemindStartingPaltformData holds id, content, date, time and state, and it turns date, time and
 * content into text through RemindFormatTool.
 */
using MagicFramework.Tools;

namespace MagicFramework.Common.Platform.Data
{
    /// <summary>
    /// 提醒结果的数据
    /// </summary>
    public class RemindResultPaltformData
    {
        public int state = 0;
    }

    public class RemindStartingPaltformData
    {
        public string id;

        public string content;

        public string date;

        public string time;

        public int state;

        public RemindStartingPaltformData(string id, string content, string date, string time,int state)
        {
            this.id = id;
            this.content = content;
            this.date = date;
            this.time = time; 
            this.state = state;
        }

        /// <summary>
        /// This overload leaves id null and state at 0.
        /// </summary>
        public RemindStartingPaltformData(string content, string date, string time)
        {
            this.content = content;
            this.date = date;
            this.time = time;
        }

        public RemindStartingPaltformData() { }

        public string GetRemindStr()
        {
            // Passes null as the formatter's first argument, then date, time and content in that
            // order.
            return RemindFormatTool.GetFormatStr(null, date, time, content);
        }
    }
}
