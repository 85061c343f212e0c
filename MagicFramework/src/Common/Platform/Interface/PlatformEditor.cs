/*
 * Editor implementation: reads asset bytes from StreamingAssets and logs DevTest calls instead of
 * calling native code.
 */
using System.IO;
using UnityEngine;
using MagicFramework.Tools;

namespace MagicFramework.Common.Platform.Interface {
    public class PlatformEditor : PlatformBase {
        public override byte[] LoadAssetFromPacakge(string path)
        {
            // Path.Combine returns the second argument unchanged when it is rooted, so an absolute
            // path bypasses StreamingAssets.
            path = Path.Combine(Application.streamingAssetsPath, path);

            byte[] data = null;

            // A missing file yields null instead of an exception.
            if (File.Exists(path))
            {
                data =File.ReadAllBytes(path);
            }

            return data;
        }

        public override void DevTest() {
            LogTool.Log("call DevTest");
        }
    }
}
