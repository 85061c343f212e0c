/*
 * Common Unity-to-native command layer. Each public request picks a PlatformCommandType and an
 * optional payload and passes them to the virtual UnityCallPlatform, which here only logs.
 * PlatformAndroid and PlatformIos override it to forward the command, and PlatformEditor keeps the
 * log only. The class also remembers which smart-home device view is open, so the quit request can
 * name it.
 */
using LitJson;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Manager.PlatformLayer.Platform;
using MagicFramework.Tools;

namespace MagicFramework.Common.Platform.Interface
{
    public abstract class PlatformBase
    {
        /// <summary>
        /// Set when a device control view is requested and cleared by QuitSmartHomeControl; null
        /// means no view is open.
        /// </summary>
        private SmartIdData currentControlSmart = null;

        protected PlatformBase()
        {
        }

        protected virtual void UnityCallPlatform(PlatformCommandType type, object obj)
        {
            // The payload is serialized here only for the log line, and a null payload is logged
            // as the word null.
            LogTool.Log("Unity call Platform commandType:" + type + ",args:" + (obj == null ? "null" : JsonMapper.ToJson(obj)));
        }

        protected void UnityCallPlatform(PlatformCommandType type)
        {
            // Passing null makes the Android and iOS overrides send an empty payload string.
            UnityCallPlatform(type, null);
        }

        public void ShowLoginView()
        {
            UnityCallPlatform(PlatformCommandType.ShowLogin);
        }

        public void ShowSmartHomeControlView(int type, string id)
        {
            // A second request before quitting replaces the remembered device, so the quit request
            // names only the latest one.
            currentControlSmart = new SmartIdData(id, type);
            UnityCallPlatform(PlatformCommandType.ShowSmartHomeControlView, currentControlSmart);
        }

        public void ShowHelpView()
        {
            UnityCallPlatform(PlatformCommandType.ShowHelpView);
        }

        public void ShowRadarQrCodeView()
        {
            UnityCallPlatform(PlatformCommandType.RadarScan);

        }

        public void ShowScanQrCodeView()
        {
            UnityCallPlatform(PlatformCommandType.ShowScanQrCodeView);
        }

        public void ShowGenerateQrCodeView()
        {
            UnityCallPlatform(PlatformCommandType.ShowGenerateQrCodeView);
        }

        public void StartVoiceInput()
        {
            UnityCallPlatform(PlatformCommandType.StartVoiceInput);
        }

        public void PlayIteractVoice(int state)
        {
            UnityCallPlatform(PlatformCommandType.PlayIteractVoice, new StatePaltformData(state));
        }

        public void Contact(ContactComfirmUnityData data)
        {
            UnityCallPlatform(PlatformCommandType.Contact, data);
        }

        public void QuitSmartHomeControl()
        {
            // Does nothing when no view is open; because the field is cleared after the send,
            // repeated quits send the command once.
            if (currentControlSmart != null)
            {
                UnityCallPlatform(PlatformCommandType.QuitSmartHomeControl, currentControlSmart);
                currentControlSmart = null;
            }
        }

        public void OpenPlatformView(int state)
        {
            UnityCallPlatform(PlatformCommandType.OpenPlatformView, new StatePaltformData(state));
        }

        public void RemoveSmartHome(string smartId, int smartType)
        {
            UnityCallPlatform(PlatformCommandType.RemoveSmartHome, new SmartIdData(smartId, smartType));
        }

        public void GetToothBrushPrize(ToothBrushPrizePlatformData prizes)
        {
            UnityCallPlatform(PlatformCommandType.GetToothBrushPrize, prizes);
        }

        public void ScanToothBrushDevice()
        {
            UnityCallPlatform(PlatformCommandType.ScanToothBrushDevice);
        }

        /// <summary>
        /// 加载Streaming和Platform迁入的资源
        /// </summary>
        /// <param name="path">相同的目录 </param>
        /// <returns></returns>
        public abstract byte[] LoadAssetFromPacakge(string path);

        public abstract void DevTest();
    }
}
