/*
 * Carries one reminder id string; the parameterless constructor leaves id null.
 */
namespace MagicFramework.Common.Platform.Data
{
    /// <summary>
    /// 提醒删除的数据
    /// </summary>
    public class RemindDeletePaltformData
    {
        public string id;

        public RemindDeletePaltformData(string id)
        {
            this.id = id;
        }

        public RemindDeletePaltformData() { }
    }
}
