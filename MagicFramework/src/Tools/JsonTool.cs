/*
 * Loads JSON bytes through ResourceManager and maps them onto the requested type with LitJson,
 * returning null when no bytes are found.
 */
using System;
using System.IO;
using System.Text;
using LitJson;
using MagicFramework.Manager.PlatformLayer.Resource;
using MagicFramework.Farmework;
using UnityEngine;

namespace MagicFramework.Tools
{
    public class JsonTool
    {
        /// <summary>
        /// A folder named JsonData under Unity's persistent data path.
        /// </summary>
        public static readonly string JsonDataPath = Path.Combine(Application.persistentDataPath, "JsonData");

        public static object LoadTableData(string path, Type type)
        {
            var bytes = AppFacade.Instance.GetManager<ResourceManager>().LoadJson(path);
            object o = null;
            if (bytes == null)
            {
                return o;
            }
            using (TextReader fs = new StreamReader(new MemoryStream(bytes), new UTF8Encoding(false), false))
            {
                // The bytes are read as UTF-8 text before mapping.
                o = JsonMapper.ToObject(fs.ReadToEnd(), type);
            }
            return o;
        }
    }
}
