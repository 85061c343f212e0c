/*
 * iOS bridge: commands are wrapped in the same CommandData envelope as on Android and passed to a
 * native function linked into the app.
 */
using System.Runtime.InteropServices;
using MagicFramework.Common.Platform.Interface;
using MagicFramework.Manager.PlatformLayer.Platform;
using UnityEngine;
using LitJson;
using MagicFramework.Common.Platform.Data;

namespace MagicFramework.Common.Platform.Interface {
    public class PlatformIos : PlatformBase {

        /// <summary>
        /// __Internal binds to a function compiled into the app binary itself, which is how Unity
        /// calls native code on iOS.
        /// </summary>
        [DllImport("__Internal")]
        public static extern void RecevieCommond(string json);

        [DllImport("__Internal")]
        public static extern void _Test();

        public PlatformIos() {
        }

        public override byte[] LoadAssetFromPacakge(string path)
        {
            return null;
        }

        public override void DevTest() {

            _Test();
        }

        protected override void UnityCallPlatform(PlatformCommandType type, object obj)
        {
            base.UnityCallPlatform(type, obj);

            // A null payload becomes an empty string inside the envelope.
            var jsonData = obj == null ? "" : JsonMapper.ToJson(obj);
            var callData = new CommandData(type, jsonData);

            RecevieCommond(JsonMapper.ToJson(callData));
        }
    }
}
