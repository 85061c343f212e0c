/*
 * Static checks that compare Application.platform with the Android, iOS player and desktop editor
 * values.
 */
using UnityEngine;

namespace MagicFramework.Tools
{
    public class PlatformTool
    {
        public static bool IsAndroid
        {
            get { return GetCurrentPlatform() == RuntimePlatform.Android; }
        }

        public static bool IsIos
        {
            get { return GetCurrentPlatform() == RuntimePlatform.IPhonePlayer; }
        }

        public static bool IsEditor
        {
            get
            {
				// Only the Windows and macOS editors count; any other platform, including other
				// editors, gives false.
				return GetCurrentPlatform() == RuntimePlatform.WindowsEditor ||
                       GetCurrentPlatform() == RuntimePlatform.OSXEditor;
            }
        }

        public static RuntimePlatform GetCurrentPlatform()
        {
            return Application.platform;
        }
    }
}
