/*
 * Row type loaded through JsonDataLoader, adding only a Name field to what the base provides.
 */
using LitJson;
using MagicFramework.Manager.PlatformLayer.Audio;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Manager.PlatformLayer.Table;

namespace MagicFramework.Common.Table
{
    public class SmartHomeTable : JsonDataLoader
    {
        //情景名称
        public string Name;
    }
}
