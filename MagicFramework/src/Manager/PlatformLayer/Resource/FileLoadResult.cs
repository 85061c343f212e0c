using UnityEngine;

namespace MagicFramework.Manager.PlatformLayer.Resource
{
    /// <summary>
    /// Data stays null until the load finishes.
    /// </summary>
    public class FileLoadResult
    {
        public string Path;
        public byte[] Data;
        /// <summary>
        /// Set when an async load failed; Data is then empty.
        /// </summary>
        public string Error;

        public FileLoadResult(string path)
        {
            Path = path;
            Data = null;
        }

        public void SetData(byte[] data)
        {
            Data = data;
        }
    }
}
