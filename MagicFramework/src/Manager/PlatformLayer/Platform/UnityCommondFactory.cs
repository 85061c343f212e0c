/*
 * Maps each platform command type to an ICommandData that turns that command's JSON text into a
 * typed payload. The table is built once in the constructor. GetCommandData looks up the entry,
 * hands it the type and raw JSON through SetData, and returns it. The same instance is therefore
 * reused for every command of that type.
 */
using System.Collections.Generic;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Tools;

namespace MagicFramework.Manager.PlatformLayer.Platform
{
    public class UnityCommondFactory
    {
        /// <summary>
        /// One entry per command type. Several types use the StatePaltformData payload, yet each
        /// key gets its own PlatformCommandData instance.
        /// </summary>
        protected Dictionary<UnityCommondType, ICommandData> UnityCommondDic;

        public UnityCommondFactory()
        {
            // A new command type must be added here. Otherwise GetCommandData logs an error and
            // returns null, and PlatformManager drops the command. A key written twice in this
            // initializer would make the constructor throw an ArgumentException.
            UnityCommondDic = new Dictionary<UnityCommondType, ICommandData>()
            {
                {UnityCommondType.Log , new PlatformCommandData<LogPaltformData>()},
                {UnityCommondType.UpdateWeather, new PlatformCommandData<WeatherPlatformData>()},
                {UnityCommondType.RublickState, new PlatformCommandData<StatePaltformData>()},
                {UnityCommondType.WifiState, new PlatformCommandData<StatePaltformData>()},
                {UnityCommondType.VoiceInputState, new PlatformCommandData<VoiceStateData>()},
                {UnityCommondType.Yks, new PlatformCommandData<SmartHomePaltformData>()},
                {UnityCommondType.SensorDistance, new PlatformCommandData<StatePaltformData>()},
                {UnityCommondType.SensorPm, new PlatformCommandData<SensorPmPaltformData>()},
                {UnityCommondType.UpdateDate, new PlatformCommandData<KdUnderStandData>()},
                {UnityCommondType.SensorValues, new PlatformCommandData<SensorPaltformData>()},
                {UnityCommondType.RemindComfirm, new PlatformCommandData<RemindComfirmPaltformData>()},
                {UnityCommondType.RemindResult, new PlatformCommandData<RemindResultPaltformData>()},
                {UnityCommondType.RemindStarting, new PlatformCommandData<RemindStartingPaltformData>()},
                {UnityCommondType.RemindDelete, new PlatformCommandData<RemindDeletePaltformData>()},
                {UnityCommondType.Rse, new PlatformCommandData<StatePaltformData>()},
                {UnityCommondType.UpdateMainView, new PlatformCommandData<UpdateMainViewData>() },
                {UnityCommondType.JingGuBangZoom, new PlatformCommandData<StatePaltformData>()},
                {UnityCommondType.VoiceOutState, new PlatformCommandData<VoiceStateData>()},
                {UnityCommondType.VoiceIteract, new PlatformCommandData<StatePaltformData>()},
                {UnityCommondType.PlayVideo, new PlatformCommandData<PlayVideoPlatformData>()},
                {UnityCommondType.PlayVideoState, new PlatformCommandData<StatePaltformData>()},
                {UnityCommondType.Toast, new PlatformCommandData<ToastPlatformData>()},
                {UnityCommondType.ContactComfirm, new PlatformCommandData<ContactComfirmPlatformData>()},
                {UnityCommondType.ContactResult, new PlatformCommandData<ContactResultPlatformData>()},
                {UnityCommondType.ToothBrushState, new PlatformCommandData<StatePaltformData>()},
                {UnityCommondType.BleStateChange, new PlatformCommandData<StatePaltformData>()},
                {UnityCommondType.UpdateToothBrushTime, new PlatformCommandData<StatePaltformData>()},
                {UnityCommondType.GetToothBrushPrize, new PlatformCommandData<ToothBrushPrizePlatformData>()},
                {UnityCommondType.OpenScene, new PlatformCommandData<SmartIdData>() }
            };
        }

        /// <summary>
        /// TryGetValue leaves commandData null on a miss, so an unknown type is logged and returned
        /// as null.
        /// </summary>
        private ICommandData GetCommond(UnityCommondType type)
        {
            ICommandData commandData;
            if (!UnityCommondDic.TryGetValue(type, out commandData))
                LogTool.LogError(@"can't find unitycommond name:{0}", type);
            
            return commandData;
        }

        public ICommandData GetCommandData(UnityCommondType type, string message)
        {
            var commandData = GetCommond(type);
            // The null-conditional call skips SetData for unknown types, so null goes back to the
            // caller unchanged.
            commandData?.SetData(type, message);
            // The instance returned here is the one stored in the table, not a copy.
            return commandData;
        }
    }
}
