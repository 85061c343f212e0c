/*
 * Reads app settings from the JSON resource Config/Json/Config each time a SystemConfig is built,
 * and exposes IsPhone from them. The static helpers build the persistent-data folder and
 * streaming-asset URLs, choosing per platform.
 */
using MagicFramework.Tools;
using UnityEngine;

namespace Assets.Scripts.GameLogic.Config
{
    public class ConfigData
    {
        public bool IsPhone;
    }

    public class SystemConfig
    {
        private ConfigData configData;

        public SystemConfig()
        {
            configData = (ConfigData) JsonTool.LoadTableData("Config/Json/Config", typeof (ConfigData));
        }

        public bool IsPhone
        {
            get { return configData.IsPhone; }
        }


        //Android路径
        public static readonly string AndroidPath = Application.persistentDataPath + "/sh/";

        //编辑器路径
        public static readonly string EditorPath = Application.persistentDataPath + "/sh/";

        public static string PersistentPath
        {
            get { return PlatformTool.IsAndroid ? AndroidPath : EditorPath; }
        }

        public static string GetStreamPath(string fileName)
        {
            string pathurl = Application.streamingAssetsPath + "/" + fileName;
            if (!PlatformTool.IsAndroid)
            {
                pathurl = "file://" + pathurl;
            }
            return pathurl;
        }
    }
}
