/*
 * Main screen view: its fields are bound to named children, and it builds one SmartHomeButtonView
 * per smart home entry inside a grid drawer. The treasure toggle opens and closes the drawer by
 * tweening the grid vertically and the horizontal bar sideways, and Reset snaps both back to their
 * closed places. Callbacks come from the controller through SetUiEvent and must be set before
 * UpdateView, since onClickSmartHome is passed into each button as it is built. Delete mode is one
 * flag pushed to every current button.
 */
using DG.Tweening;
using System.Collections.Generic;
using MagicFramework.Manager.PlatformLayer.UI;
using UnityEngine;
using UnityEngine.UI;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Common.UI.Toast;

namespace Assets.Scripts.UI.App
{
	public class AppView : UiView
	{
		#region Component
		[UiView.UiComponent("SmartHomeGrid")]
		public GridLayoutGroup Grid;
		[UiView.UiComponent("HomeHorizontal")]
		public HorizontalLayoutGroup Hori;
		[UiView.UiComponent("HomeVertical")]
		public VerticalLayoutGroup Vert;

        [UiView.UiComponent("Button_RadarQr")]
        public Button ButtonRadarQr;


		[UiView.UiComponent("Button_ScanQr")]
		public Button ButtonScanQr;
		[UiView.UiComponent("Button_GenerateQr")]
		public Button ButtonGenerateQr;
		[UiView.UiComponent("Button_AudioInput")]
		public Button ButtonAudioInput;
		[UiView.UiComponent("Button_Help")]
		public Button ButtonHelp;
        [UiView.UiComponent("Button_Treasure")]
        public Toggle ButtonTreasure;

		[UiView.UiComponent("Loading")]
		public Transform LoadingView;

		[UiView.UiComponent("Button_Add")]
		public Toggle ToggleAdd;

        [UiView.UiComponent("Toast")]
        public Transform Toast;
		#endregion
		/// <summary>
		/// Buttons currently in the grid; UpdateView unloads and replaces all of them on each call.
		/// </summary>
		public readonly List<SmartHomeButtonView> Buttons = new List<SmartHomeButtonView>();

        private UnityEngine.Events.UnityAction<SmartHomeControlData> onClickSmartHome;
        private UnityEngine.Events.UnityAction<SmartHomeControlData, SmartHomeButtonView> onDeleteSmartHome;

        public ToastView ToastView = new ToastView();

        /// <summary>
        /// Looks up the GameEntry object by name on every read.
        /// </summary>
        private bool isDisenableAppSmartUi { get { return GameObject.Find("GameEntry").GetComponent<MagicFramework.Common.GameEntry>().IsDisenableAppSmartUi; } }

        protected override void CallBackForResourceLoad()
        {
            base.CallBackForResourceLoad();
            // With the smart home UI disabled, the bar gets wider spacing and the add toggle is
            // hidden.
            if( isDisenableAppSmartUi )
            {//不需要右侧语音
            	Hori.spacing = 130;
            	ToggleAdd.gameObject.SetActive(false);
            }
            ToastView.Load(Toast.gameObject);
        }

        public void SetUiEvent(UnityEngine.Events.UnityAction<SmartHomeControlData> clickSmartHome, UnityEngine.Events.UnityAction<SmartHomeControlData, SmartHomeButtonView> deleteSmartHome)
        {
            onClickSmartHome = clickSmartHome;
            onDeleteSmartHome = deleteSmartHome;
        }

		public void UpdateView(UpdateMainViewData updateData)
		{
            Buttons.ForEach(view=>{view.Unload();});
			Buttons.Clear();
            
            foreach( var data in updateData.Smarts )
            {
                var goButton = ResourceManager.LoadUi("App/SmartHomeButton", true);
                goButton.transform.SetParent(Grid.transform, false);
                var smv = new SmartHomeButtonView();
                // Long-pressing any one button puts every button into delete mode.
                smv.OnDeleteModeAction = () => {
                            SmartHomeDeleteMode = true;
                        };
                // Captures this button's view so the controller can unload and remove it after the
                // deletion.
                smv.OnDeleteAction = (controlData) => {
                    onDeleteSmartHome.Invoke(controlData, smv);
                };
                smv.Load(goButton);
                smv.Update(data, onClickSmartHome);
                Buttons.Add(smv);
            }

            if( ButtonTreasure.isOn )
            {
                // The open-drawer position is applied one frame later, so GetFinalPos reads the
                // grid's rect after the new children were added.
                CoroutineHelper.AddCallBackInFrames(() => { Grid.transform.localPosition = GetFinalPos(true);}, 1);
            }
		}

		public bool SmartHomeDeleteMode
		{
			set
			{
				foreach( var button in Buttons )
				{
					button.DeleteMode = value;
				}
			}
		}

        public void TreasureState( bool state )
        {
            var img = ButtonTreasure.GetComponent<Image>();
            img.sprite = ResourceManager.LoadSprite( state ? "Main/box_on" : "Main/box_off" );
            ButtonTreasure.isOn = state;
			// The grid only moves when it has children and the smart home UI is enabled; the bar
			// below always moves.
			if(Grid.transform.childCount > 0 && !isDisenableAppSmartUi)
			{
	            var pos = GetFinalPos(state);
	            Grid.transform.DOLocalMove(pos, 0.2f);
			}
            var paddingX = -70f;
            var offsetX = 120f;//过渡区域
            var duration = 0.2f;
            // Open puts the bar at x = -70; closed pushes it out by its width plus 120, e.g. width
            // 600 gives 650, the x that Reset uses.
            var rectX = state ? paddingX : Hori.GetComponent<RectTransform>().rect.width + paddingX + offsetX; 
            Hori.transform.DOLocalMove(new Vector3(rectX, Hori.transform.localPosition.y), duration);
        }

        private Vector3 GetFinalPos(bool state)
        {
            var paddingY = -663f;
            var offsetY = 30f;//过渡区域
            // Closed y is -663; open lifts the grid by its height plus 30, e.g. height 400 gives
            // -233.
            var rectYY = state ? Grid.GetComponent<RectTransform>().rect.height + paddingY + offsetY:paddingY; 

            return new Vector3(Grid.transform.localPosition.x, rectYY);
        }

        /// <summary>
        /// Snaps to the closed layout without tweens and leaves delete mode.
        /// </summary>
        public void Reset()
        {
            var img = ButtonTreasure.GetComponent<Image>();
            img.sprite = ResourceManager.LoadSprite("Main/box_off");
            Grid.transform.localPosition = new Vector3(Grid.transform.localPosition.x, -663, Grid.transform.localPosition.z);
			Hori.transform.localPosition = new Vector3(650, Hori.transform.localPosition.y, Hori.transform.localPosition.z);
            ButtonTreasure.isOn = false;
            SmartHomeDeleteMode = false;
        }
    }
}
