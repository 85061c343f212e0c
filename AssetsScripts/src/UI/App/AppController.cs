/*
 * Controls the landscape main app screen: it wires the view's buttons to platform calls, keeps the
 * latest main-view data in AppModel and rebuilds the smart home buttons from it, and handles
 * opening or unbinding a smart home device. The QR code, radar and help buttons open a platform
 * view and then send SWITCH_NATIVE through the facade. A global UI touch listener resets the
 * drawer or turns off the add toggle; it is subscribed in InitEventHanlder and removed in Unload.
 */
using DG.Tweening;
using System.Collections.Generic;
using Assets.Scripts.GameLogic;
using Assets.Scripts.Table;
using MagicFramework.Manager.PlatformLayer.UI;
using MagicFramework.Common.Platform.Data;
using UnityEngine;
using UnityEngine.UI;
using MagicFramework.Farmework.Core;
using MagicFramework.Tools;

namespace Assets.Scripts.UI.App
{
	public class AppController : UiController<AppView, AppModel>
	{
        public override string UiPath
        {
            get
            {
                return "App/AppView";
			}
		}

		/// <summary>
		/// SetUiEvent hands the view the two smart home callbacks, which every generated button
		/// later reaches through AppView.
		/// </summary>
		public override void InitEventHanlder ()
		{
			UiView.ButtonAudioInput.onClick.AddListener(() => {
				PaltformManager.PlatformInterface.StartVoiceInput();
			});
			UiView.ButtonGenerateQr.onClick.AddListener(OnClickGenerateQr);
			UiView.ButtonHelp.onClick.AddListener(OnClickHelp);
			UiView.ButtonScanQr.onClick.AddListener(OnClickScanQrCode);
            UiView.ButtonTreasure.onValueChanged.AddListener(OnClickTreasure);
            UiView.ButtonRadarQr.onClick.AddListener(OnClickRadarQr);
			GuiManager.OnTouchUiEvent += OnClickUiButton;
			UiView.SetUiEvent(OpenSmartHomeControl, OnDeleteSmartHome);
		}

		public void HideToastAnim()
		{
			UiView.ToastView.HideToastAnim();
		}

		private void OnClickGenerateQr()
		{
			PaltformManager.PlatformInterface.ShowGenerateQrCodeView();
			//转到原生话
			facade.SendMessageCommand(EventDef.SWITCH_NATIVE, null);
		}

        private void OnClickRadarQr()
        {
            PaltformManager.PlatformInterface.ShowRadarQrCodeView();
			facade.SendMessageCommand(EventDef.SWITCH_NATIVE, null);
        }

		private void OnClickHelp()
		{
			PaltformManager.PlatformInterface.ShowHelpView();
			//转到原生话
			facade.SendMessageCommand(EventDef.SWITCH_NATIVE, null);
		}

		private void OnClickScanQrCode()
		{
			PaltformManager.PlatformInterface.ShowScanQrCodeView();
			//转到原生话
			facade.SendMessageCommand(EventDef.SWITCH_NATIVE, null);
		}

		/// <summary>
		/// Runs for every UI touch: touching a QR, radar or help button puts the drawer back in its
		/// closed state, and touching anything but ToggleAdd turns ToggleAdd off.
		/// </summary>
		private void OnClickUiButton(string uiname)
		{
			if( UiView.ButtonHelp.name == uiname ||
				UiView.ButtonScanQr.name == uiname ||
				UiView.ButtonGenerateQr.name == uiname ||
				UiView.ButtonRadarQr.name == uiname)
			{
				UiView.Reset();
			}
			if( uiname != UiView.ToggleAdd.name )
			{
				UiView.ToggleAdd.isOn = false;
			}
		}


        private void OnClickTreasure(bool state)
        {
            UiView.TreasureState(state);
            if( !state )
            {
                UiView.SmartHomeDeleteMode = false;
            }
        }

		/// <summary>
		/// A null result is ignored; while the view is hidden the data is only stored in the model
		/// and nothing is redrawn.
		/// </summary>
		public void UpdateMainView(object arg)
		{
			var uploadData = (UpdateMainViewData)arg;
			if( uploadData != null )
			{
				Model.MainData = uploadData;
				if( IsShow )
					UiView.UpdateView(Model.MainData);
			}
		}



		private void OnDeleteSmartHome(SmartHomeControlData data, SmartHomeButtonView view)
		{
			if (data != null)
			{

				// Only on confirm: tell the platform, leave delete mode, drop the data and its
				// button, then rebuild the grid from the remaining list.
				GuiManager.MessageBox.Show(MagicFramework.Common.UI.MessageBox.MessageBoxController.MessageBoxType.OkCanel, "是否解除该产品与当前手机的绑定？", () => {

					PaltformManager.PlatformInterface.RemoveSmartHome(data.Id, data.Type);
					UiView.SmartHomeDeleteMode = false;
					//refresh home ui
					//移除数据
					Model.MainData.Smarts.Remove(data);
                    view.Unload();
                    UiView.Buttons.Remove(view);
					UiView.UpdateView(Model.MainData);
				}, null);
			}
		}

		/// <summary>
		/// 右侧开启UNITY控制栏
		/// </summary>
		/// <param name="data"></param>
		private void OpenSmartHomeControl(SmartHomeControlData data)
		{
			UiView.Reset();
			//1.载入智能家居对应的端游程序
			//2.生成对应的页面
			var scene = (Assets.Scripts.GameLogic.Scene.AppMain.AppScene)SceneManager.CurrentScene;
			if (scene != null)
			{
				scene.OpenSmartHomeControl(data.Type, data.Id);
			}
		}

		public bool LoadingState
		{
			set{
				UiView.LoadingView.gameObject.SetActive(value);
			}
		}

		/// <summary>
		/// The loading overlay is turned off before hiding so it does not stay active for the next
		/// Show.
		/// </summary>
		public override void Hide ()
		{
			LoadingState = false;
			base.Hide ();
		}

		public override void Show ()
		{
			base.Show();
            GuiManager.Orientation = UiOrientation.Landscape;
		}

        public override void Unload()
        {
            base.Unload();
			// Unsubscribe from the global touch event so it no longer calls into this controller's
			// view after unload.
			GuiManager.OnTouchUiEvent -= OnClickUiButton;
		}
    }
}
