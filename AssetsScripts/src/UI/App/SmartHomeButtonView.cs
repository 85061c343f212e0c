/*
 * One smart home entry on the main screen: it shows the device icon and name, and forwards a tap
 * to the given action, a long press to OnDeleteModeAction, and its close button to OnDeleteAction.
 */
using MagicFramework.Manager.PlatformLayer.UI;
using UnityEngine;
using UnityEngine.UI;
using MagicFramework.Common.Platform.Data;
using UnityEngine.Events;

namespace Assets.Scripts.UI.App
{
    public class SmartHomeButtonView : UiView
	{
		[UiComponent("Text")]
		public Text TextName;

		[UiComponent("Button_Close")]
		public Button ButtonDelete;

        /// <summary>
        /// 进入删除模式
        /// </summary>
        public UnityAction OnDeleteModeAction;

        public UnityAction<SmartHomeControlData> OnDeleteAction;

		//图标对应的图片路径
		private readonly static string[] SmartHomeIconPaths = new string[]
		{
			"Main/watch",
			"Main/crystal",
			"Main/toothbrush"
		};

		/// <summary>
		/// data.Type indexes the icon path array, so it must be 0 to 2. Listeners are added, not
		/// replaced, so each call adds another set; OnDeleteModeAction is read here and must be set
		/// first, while OnDeleteAction is only read at click time.
		/// </summary>
		public void Update( SmartHomeControlData data, UnityAction<SmartHomeControlData> action )
		{
            Show();
			var sprite = ResourceManager.LoadSprite(SmartHomeIconPaths[data.Type]);
            // If the sprite does not load, the prefab's own image stays.
            if( sprite != null )
            {
                UiObject.GetComponent<Image>().sprite = sprite;
            }

            TextName.text = data.Name;

            var repeat = UiObject.GetComponent<RepeatPressEventTrigger>();
            repeat.OnClick.AddListener( ()=> {action.Invoke(data);});
            repeat.OnLongpress.AddListener(OnDeleteModeAction);
			
            ButtonDelete.onClick.AddListener( () => {OnDeleteAction.Invoke(data);} );
		}

        public bool DeleteMode { set {ButtonDelete.gameObject.SetActive( value );} }
	}
}
