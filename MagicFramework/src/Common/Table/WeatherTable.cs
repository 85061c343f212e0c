/*
 * JSON-loaded row whose prefab WeatherOperate loads for a numeric weather id.
 */
namespace MagicFramework.Common.Table
{
    public class WeatherTable : Manager.PlatformLayer.Table.JsonDataLoader
    {
        public string weather;

        public string prefab;
    }
}
