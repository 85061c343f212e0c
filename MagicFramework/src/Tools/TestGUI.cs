/*
 * Debug on-screen panel that fakes commands from the host platform. Each OnGUI pass lays out a
 * fixed grid of immediate-mode buttons. When a button is clicked, its command type and payload
 * object are wrapped in a CommandData, serialized to JSON with LitJson and handed to
 * PlatformManager.RecevieCommond. Most payloads are prebuilt readonly fields shared between
 * buttons, and the index counter decides where each button lands.
 */
using UnityEngine;
using DG.Tweening;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Manager.PlatformLayer.Platform;
using LitJson;
using MagicFramework.Farmework;

namespace MagicFramework.Tools
{
    public class TestGUI : MonoBehaviour
    {
        /// <summary>
        /// These payloads are built once per component and reused by several buttons; the same
        /// StatePaltformData instance is sent under WifiState, RublickState, BleStateChange,
        /// ToothBrushState and other types.
        /// </summary>
        readonly System.Object threeState = new StatePaltformData(2);
        readonly System.Object trueState = new StatePaltformData(1);
        readonly System.Object falseState = new StatePaltformData(0);
        readonly System.Object startHome = new SmartHomePaltformData(1, 1, 1, "fuck");
        readonly System.Object sensorValue=new SensorPaltformData();
        readonly System.Object remind = new RemindComfirmPaltformData("开会", "20160626", "161111", "确认", "取消", null);
        readonly System.Object addRemind = new RemindResultPaltformData();
        readonly System.Object showRemind = new RemindStartingPaltformData("开会", "20160304", "180000");
        readonly System.Object preRemind = new RemindStartingPaltformData("1", "开会咯", "20150613", "185900", 1);
        readonly System.Object removePreRemind = new RemindDeletePaltformData("1");
        readonly System.Object studyRemote = new SmartHomePaltformData(1, 8, 4, "fuck");
        readonly System.Object studyResult = new StatePaltformData(1);
        readonly System.Object updateWeather = new WeatherPlatformData();
        readonly System.Object iteractData = new StatePaltformData(5);
        readonly System.Object JingDouYunData = new StatePaltformData(2);
        readonly System.Object ToastData = new ToastPlatformData("jintian","xiayu");
        /// <summary>
        /// Count of buttons placed so far in the current OnGUI pass; AddButton turns it into a grid
        /// cell.
        /// </summary>
        int index = 0;
        /// <summary>
        /// Unity can call OnGUI several times per frame, once per layout or input event, so index
        /// is reset first to give each button the same cell on every pass; the order of the calls
        /// below fixes the grid positions.
        /// </summary>
        public void OnGUI()
        {
            index = 0;
            this.AddButton("connect wifi success", UnityCommondType.WifiState, threeState);
            this.AddButton("connecting wifi", UnityCommondType.WifiState, trueState);
            this.AddButton("disconnect wifi", UnityCommondType.WifiState, falseState);
            this.AddButton("active rublick", UnityCommondType.RublickState, trueState);
            this.AddButton("inactive rublick", UnityCommondType.RublickState, falseState);
            this.AddButton("voice input", UnityCommondType.VoiceInputState, trueState);
            this.AddButton("end voice input", UnityCommondType.VoiceInputState, falseState);
            this.AddButton("smartHome trigger", UnityCommondType.Yks, startHome);
            this.AddButton("sensor Test", UnityCommondType.SensorValues, sensorValue);
            this.AddButton("remind test", UnityCommondType.RemindComfirm, remind);
            this.AddButton("add remind", UnityCommondType.RemindResult, addRemind);
            this.AddButton("show remind", UnityCommondType.RemindStarting, showRemind);
            this.AddButton("show preRemind", UnityCommondType.RemindStarting, preRemind);
            this.AddButton("remove preRemind", UnityCommondType.RemindDelete, removePreRemind);
            this.AddButton("study success", UnityCommondType.Rse, studyResult);
            this.AddButton("study remote", UnityCommondType.Yks, studyRemote);
            this.AddButton("cudgel small", UnityCommondType.JingGuBangZoom, trueState);
            this.AddButton("cudgel big", UnityCommondType.JingGuBangZoom, falseState);
            this.AddButton("start voiceoutput", UnityCommondType.VoiceOutState, trueState);
            this.AddButton("end voiceoutput", UnityCommondType.VoiceOutState, falseState);
            this.AddButton("test VoiceIteract", UnityCommondType.VoiceIteract, iteractData);
            this.AddButton("JingDouYun", UnityCommondType.VoiceIteract, JingDouYunData);
            this.AddButton("Test Toast", UnityCommondType.Toast, ToastData);
            // These payloads come from factory calls, which run on every OnGUI pass whether or not
            // the button is clicked.
            this.AddButton("Test Contact Message", UnityCommondType.ContactComfirm, ContactComfirmPlatformData.CreateMessage());
            this.AddButton("Test Contact Phone", UnityCommondType.ContactComfirm, ContactComfirmPlatformData.CreatePhone());
            this.AddButton("Ble State", UnityCommondType.BleStateChange, threeState);
            this.AddButton("SmartHomeControl", UnityCommondType.UpdateMainView, UpdateMainViewData.Create());
            this.AddButton("Get brush prize", UnityCommondType.GetToothBrushPrize, ToothBrushPrizePlatformData.Create());
            this.AddButton("Start Brush", UnityCommondType.ToothBrushState, threeState);
            this.AddButton("Pause Brush", UnityCommondType.ToothBrushState, trueState);
            this.AddButton("Stop Brush", UnityCommondType.ToothBrushState, falseState);
        }

        /// <summary>
        /// Draws one button and sends the command only on the pass where that button is clicked;
        /// index advances either way, so later buttons keep their cells.
        /// </summary>
        void AddButton(string buttonName, UnityCommondType commondType, System.Object json)
        {
            // Column-major grid of 120x40 cells, twelve per column: index 13 gives x = 13/12*120 =
            // 120 and y = 13%12*40 = 40, and the 31 buttons fill columns 0 to 2, the last one
            // (index 30) at (240, 240).
            if (GUI.Button(new Rect(index / 12 * 120, index % 12 * 40, 120, 40), buttonName))
            {
                var command = new CommandData(commondType, json);
                // Serializing first means the manager receives a JSON string rather than the
                // payload object, so only what LitJson maps from the payload reaches it.
                AppFacade.Instance.GetManager<PlatformManager>().RecevieCommond(JsonMapper.ToJson(command));
            }
            index++;
        }


    }
}
