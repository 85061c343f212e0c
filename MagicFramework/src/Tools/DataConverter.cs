/*
 * Restores objects stored as Base64 text of BinaryFormatter output, either from a string or from a
 * file read with the platform default encoding.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


using System;
using System.Text;

namespace MagicFramework.Tools
{
    public static class DataConverter
    {
        //从指定路径获取某object
        public static T GetSystemObjectFormPath<T>(string path)
        {
            // A null, empty or missing path is logged and gives default(T).
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                return GetObject<T>(System.Text.Encoding.Default.GetString(File.ReadAllBytes(path)));
            }
            LogTool.LogError("can't find path:" + path);
            return default(T);
        }

        //根据string生成object
        public static T GetObject<T>(string serializeSstring)
        {
            T tmp;
            // Decoding runs before the try, so malformed Base64 throws; only deserialization or
            // cast failures are caught and give default(T).
            var memoryStream = new MemoryStream(Convert.FromBase64String(serializeSstring));
            var binaryFormatter = new BinaryFormatter();
            try
            {
                tmp = (T)binaryFormatter.Deserialize(memoryStream);
            }
            catch
            {
                tmp = default(T);
                UnityEngine.Debug.LogError("Couldnt create Object from String");
            }
            memoryStream.Close();
            return tmp;

        }
    }
}
