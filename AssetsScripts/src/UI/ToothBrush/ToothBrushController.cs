/*
 * Drives the toothbrush screen. It subscribes to platform events for brush state, Bluetooth state,
 * brushing time and prize results, and forwards each one to ToothBrushView, while its buttons call
 * back into the platform interface. The Bluetooth state and a pending prize are kept in
 * ToothBrushModel so that button handlers can act on them later. Bluetooth and brush states share
 * one icon table in the view: Bluetooth states are passed unchanged, and brush states are offset
 * by 3.
 */
using Assets.Scripts.GameLogic.Config;
using Assets.Scripts.GameLogic.Scene.AppMain;
using Assets.Scripts.Test;
using DG.Tweening;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Farmework.Core;
using MagicFramework.Manager.PlatformLayer.Platform;
using MagicFramework.Manager.PlatformLayer.Scene;
using MagicFramework.Manager.PlatformLayer.UI;
using MagicFramework.Tools;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.UI.ToothBrush
{
    public class ToothBrushController : UiController<ToothBrushView, ToothBrushModel>
    {
        public override void InitEventHanlder()
        {
            RegisterEvent(UnityCommondType.ToothBrushState, OnToothStateChange);
            RegisterEvent(UnityCommondType.BleStateChange, BleStateChange);
            RegisterEvent(UnityCommondType.UpdateToothBrushTime, UpdateToothBrushTime);
            RegisterEvent(UnityCommondType.GetToothBrushPrize, GetToothBrushPrize);
            UiView.ButtonHome.onClick.AddListener(OnClickHome);
            // OpenPlatformView receives 1 from the calendar button, 2 from the prize button and 0
            // from the settings button.
            UiView.ButtonCalendar.onClick.AddListener(() =>
            {
                PaltformManager.PlatformInterface.OpenPlatformView(1);
            });
            UiView.ButtonPrice.onClick.AddListener(() =>
            {
                PaltformManager.PlatformInterface.OpenPlatformView(2);
            });
            UiView.ButtonSetting.onClick.AddListener(() =>
            {
                PaltformManager.PlatformInterface.OpenPlatformView(0);
            });
            UiView.ButtonGetPrize.onClick.AddListener(OnClickGetPrize);
            UiView.ImagePlay.GetComponent<Button>().onClick.AddListener(OnClickConnetBle);
            UiView.ButtonClose.onClick.AddListener(OnClickCloseGetPrize);
        }



        private void OnClickCloseGetPrize()
        {
            // Discards the pending prize without claiming it.
            Model.ToothPrizeData = null;
            UiView.Prize.gameObject.SetActive(false);
        }

        private void OnClickGetPrize()
        {
            // A claim is sent only while a prize is pending. The data is then cleared, so a second
            // click only hides the panel.
            if (Model.ToothPrizeData != null)
            {
                PaltformManager.PlatformInterface.GetToothBrushPrize(Model.ToothPrizeData);
                Model.ToothPrizeData = null;
            }
            UiView.Prize.gameObject.SetActive(false);
        }

        private void GetToothBrushPrize(object arg)
        {

            var data = (ToothBrushPrizePlatformData)arg;
            // A result code of 500 is ignored: no prize is stored and the panel stays as it was.
            if (data.RetState == 500)
            {
                return;
            }
            Model.ToothPrizeData = data;
            // A brush time of 0 is passed to the view as the morning case, and any other value as
            // the evening case.
            UiView.GetToothBrushPrize(data, data.BrushTime == 0);

        }

        private void OnClickConnetBle()
        {
            // Scanning starts only when the stored Bluetooth state is 0. The model starts at
            // int.MinValue, so taps do nothing until the first Bluetooth event arrives.
            if (Model.BleState == 0)
            {

                PaltformManager.PlatformInterface.ScanToothBrushDevice();
            }
        }

        private void UpdateToothBrushTime(object arg)
        {
            var data = (StatePaltformData)arg;

            UiView.UpdateToothBrushTime(data.state);

        }

        public override void Show()
        {
            base.Show();
            GuiManager.Orientation = UiOrientation.Portrait;
            // Sets the icon to state 1 on iOS and state 0 elsewhere before any Bluetooth event has
            // arrived.
            UiView.UpdateState(PlatformTool.IsIos ? 1 : 0);
        }
        private void BleStateChange(object arg)
        {
            // Logs the time since the log handler's stopwatch was started, then resets it, so each
            // start is reported once.
            if (LogOutputHandler.Watch.IsRunning)
            {
                var overhead = LogOutputHandler.Watch.ElapsedMilliseconds;
                LogOutputHandler.HandleLog("Platform --->" + PlatformTool.GetCurrentPlatform() + ",Call Platfrom Times--->" + overhead, LogType.Log);
                LogOutputHandler.Watch.Reset();
            }
            var data = (StatePaltformData)arg;
            Model.BleState = data.state;

            UiView.UpdateState(data.state);

        }

        private void OnToothStateChange(object arg)
        {
            var data = (StatePaltformData)arg;
            // Brush states 0 to 2 map to icon indices 3 to 5. A state of 3 or more falls past the
            // table and is only logged by the view.
            UiView.UpdateState(data.state + 3);


            if (data.state == 2)
            {
                UiView.Prize.gameObject.SetActive(false);

            }
        }

        private void OnClickHome()
        {
            // Loads the main scene and then tells the platform to leave smart-home control.
            SceneManager.LoadScene(SceneType.Main, false, false);
            PaltformManager.PlatformInterface.QuitSmartHomeControl();
        }

        public override string UiPath
        {
            get { return "ToothBrush/ToothBrushView"; }
        }

        public override void Unload()
        {
            // Stops the play icon's fade tween without completing it before the view is released.
            UiView.ImagePlay.DOKill(false);
            base.Unload();
        }
    }
}
