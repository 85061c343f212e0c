/*
 * Owns the UI root canvas and a lazily built cache of controllers keyed by controller type. Init
 * loads the root prefab. The orientation setter then adjusts the canvas scaler and screen
 * rotation. Update reports the name of the selected UI object when the left mouse button is
 * released.
 */
using System;
using System.Collections.Generic;
using MagicFramework.Common.UI.MessageBox;
using MagicFramework.Farmework;
using MagicFramework.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MagicFramework.Manager.PlatformLayer.UI
{
	//所有Ui管理
	public class GuiManager : Manager
	{
		public GameObject UiRoot { get; private set; }
		private CanvasScaler uiRootScaler;
		private EventSystem eventSystem;

		private readonly Dictionary<Type, IUiController> allUis = new Dictionary<Type, IUiController>();

		/// <summary>
		/// The design resolution is given in portrait terms; landscape swaps width and height.
		/// </summary>
		private int devUiHeigh = 1280;
		private int devUiWidth = 720;
		private UiOrientation orientation = UiOrientation.Portrait;

		#region 事件
		public delegate void OnTouchUi(string uiName);
		public event OnTouchUi OnTouchUiEvent;
		#endregion

		public UiOrientation Orientation
		{
			get { return orientation; }
			set
			{
				// The field starts as Portrait, so setting Portrait first does nothing. Setting
				// any other value needs LoadUiRoot to have found the scaler.
				if (orientation == value)
				{
					return;
				}
				orientation = value;
				var portrait = orientation == UiOrientation.Portrait;
				// Portrait uses 720x1280 matched to height (1); landscape uses 1280x720 matched to
				// width (0).
				uiRootScaler.referenceResolution = portrait ? new Vector2(devUiWidth, devUiHeigh) : new Vector2(devUiHeigh, devUiWidth);
				uiRootScaler.matchWidthOrHeight = portrait ? 1 : 0;
				Screen.orientation = portrait ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
			}
		}

		public MessageBoxController MessageBox
		{
			get { return GetUiController<MessageBoxController>(); }
		}

		protected override void Init()
		{
			LoadUiRoot();
		}

		public void LoadUiRoot()
		{
			var uiRootPrefab = ResourceManager.LoadUi("UIRoot", true);
			var uiRootCanvas = uiRootPrefab.GetComponentInChildren<Canvas>();
			// Without a Canvas under the prefab, UiRoot, the scaler and the event system stay
			// null, and Update does nothing.
			if (uiRootCanvas != null)
			{
				UiRoot = uiRootCanvas.gameObject;
				uiRootScaler = UiRoot.GetComponent<CanvasScaler>();
				eventSystem = uiRootPrefab.GetComponentInChildren<EventSystem>();
			}
		}

		public T GetUiController<T>() where T : IUiController, new()
		{
			IUiController uiController;
			//找到返回，找不到创建并且添加绑定
			if (!allUis.TryGetValue(typeof(T), out uiController))
			{
				// The first request creates and loads the controller; later requests return the
				// same instance until it is unloaded.
				uiController = new T();
				uiController.Load(this);
				allUis.Add(typeof(T), uiController);
			}

			return (T)uiController;
		}

		public void UnloadUiController(Type type)
		{
			// Only forgets the controller; it does not hide or destroy its view.
			if (allUis.ContainsKey(type))
			{
				allUis.Remove(type);
			}
		}

		public void HideAllUi()
		{
			allUis.DicForEach(pair =>
			{
				if (pair.Value.IsShow)
				{
					pair.Value.Hide();
				}
			});
		}

		public void Update()
		{
			if (eventSystem == null)
			{
				return;
			}
			if (Input.GetMouseButtonUp(0))
			{
				var obj = EventSystem.current.currentSelectedGameObject;
				if (obj != null)
				{
					var name = obj.name;

					if (OnTouchUiEvent != null)
					{
						OnTouchUiEvent(name);
					}
				}
			}
		}
	}
}
