/*
 * Android bridge: each Unity command is serialized and handed to a Java method on the current
 * Unity activity, while asset loading returns null.
 */
using LitJson;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Manager.PlatformLayer.Platform;
using UnityEngine;

namespace MagicFramework.Common.Platform.Interface
{
    public class PlatformAndroid : PlatformBase
    {
        public PlatformAndroid()
        {
            // Captured once at construction from UnityPlayer.currentActivity and reused for every
            // call.
            AndroidCurrentActivity = GetCurrentActivity();
        }

        public AndroidJavaObject AndroidCurrentActivity { get; private set; }

        public override byte[] LoadAssetFromPacakge(string path)
        {
            return null;
        }

        public override void DevTest() { }



        protected override void UnityCallPlatform(PlatformCommandType type, object obj)
        {
            base.UnityCallPlatform(type, obj);

            // The payload is serialized first and then embedded as a string inside the serialized
            // CommandData, so the Java side receives JSON whose payload field is itself JSON text;
            // a null payload becomes an empty string.
            var jsonStr = obj == null ? "" : JsonMapper.ToJson(obj);

            var data = new CommandData(type, jsonStr);

            CallAndroidMethod("RecevieCommond", new object[] { JsonMapper.ToJson(data) });
        }

        protected AndroidJavaObject GetCurrentActivity()
        {
            return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }


        private void CallAndroidMethod(string name, params object[] args)
        {
            AndroidCurrentActivity.Call(name, args);
        }
    }
}
