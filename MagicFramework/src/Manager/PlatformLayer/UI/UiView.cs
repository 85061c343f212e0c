/*
 * Loads a UI prefab, parents it under the UI root, and fills fields tagged with UiComponent from
 * named objects in the prefab. A loaded view starts hidden. Show activates it, moves it last among
 * its siblings so it draws above them, and plays the enter animation. Hide deactivates it only
 * once the quit animation reports completion.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MagicFramework.Farmework;
using MagicFramework.Tools;
using UnityEngine;

namespace MagicFramework.Manager.PlatformLayer.UI
{
	public abstract class UiView : Base.Base
	{
		public class UiComponent : Attribute
		{
			public readonly string Name;
			/// <summary>
			/// Only the name constructor exists, so this stays false and widgets are fetched with
			/// GetComponent rather than added.
			/// </summary>
			public readonly bool NeedAddComponent = false;
			public UiComponent(string name)
			{
				this.Name = name;
			}
		}

		protected GameObject UiRoot;
		protected GameObject UiObject;
		public bool IsShow;
		public bool IsLoaded;

		public  IUiAnimation UiAnimation = new NoUiAnimation();
		private readonly List<FieldInfo> uiWidgets = new List<FieldInfo>(8);

		public virtual void Load(string uiDef, GameObject uiRoot)
		{
			UiRoot = uiRoot;
			var uiPerfab = ResourceManager.LoadUi(uiDef, true);

			if (uiPerfab == null)
			{
				LogTool.LogError("can't find uiDef:{0} prefab path:{1}!", uiDef, uiDef);
				return;
			}
			Load(uiPerfab);
		}

		public virtual void Load(GameObject uiObject)
		{
			if (uiObject == null)
			{
				return;
			}
			UiObject = uiObject;
			CallBackForResourceLoad();
		}

		protected virtual void CallBackForResourceLoad()
		{
			if (UiRoot != null)
			{
				// Passing false for worldPositionStays keeps the prefab's local layout relative to
				// the new parent.
				UiObject.transform.SetParent(UiRoot.transform, false);
			}

			//添加组件
			uiWidgets.Clear();
			ReflectionHelper.ProcessMemberWithCustomAttribute<UiComponent, FieldInfo>(this, LoadUiComponent);
			IsLoaded = true;
			// Set after IsLoaded, because the Visible setter ignores views that are not loaded.
			Visible = false;
		}

		public void LoadUiComponent(object instance, FieldInfo info, UiComponent attr)
		{
			// Only GameObject fields or Component subclasses can be bound; other tagged fields are
			// logged and left unset.
			if (! (info.FieldType.IsSubclassOf(typeof (Component)) || info.FieldType == typeof (GameObject)))
			{
				LogTool.LogError("Can't Add/Get component to object {0} in view {1} because component type {2} is not subclass of Component", attr.Name, UiObject.name, info.FieldType.Name);
				return;
			}

			// A name equal to the prefab's own name binds the root. Otherwise the first matching
			// descendant is used, with direct children checked first.
			var  wigetObj = UiObject.name.Equals(attr.Name) ? UiObject : UiObject.GetChildByName(attr.Name) ;

			if (wigetObj == null)
			{
				LogTool.LogError("Can't find object {0} in view {1}", attr.Name, UiObject.name);
				return;
			}

			if (info.FieldType == typeof (GameObject))
			{
				info.SetValue(this, wigetObj);
				uiWidgets.Add(info);
				return;
			}

			var component = attr.NeedAddComponent ? wigetObj.AddComponent(info.FieldType) : wigetObj.GetComponent(info.FieldType);
					
			if (component == null)
			{
				LogTool.LogError("can't add/get component {0} in view {1}", info.FieldType.Name, UiObject.name);
				return;
			}

			info.SetValue(this, component);
			uiWidgets.Add(info);
		}

		public void Show()
		{
			Visible = true;
			SetLastSiblingIndex();
			UiAnimation.EnterAnimation(null);
		}

		public void Hide()
		{
			// With NoUiAnimation the callback runs inside this call, so the view is hidden at
			// once.
			UiAnimation.QuitAnimation(() =>
			{
				Visible = false;
			});
		}

		public bool Visible
		{
			set
			{
				if (IsLoaded)
				{
					UiObject.SetActive(value);
					IsShow = value;
				}
			}
		}

		public int SiblingIndex
		{
			set
			{
				if (IsLoaded)
				{
					UiObject.transform.SetSiblingIndex(value);
				}
			}
		}

		public void SetLastSiblingIndex()
		{
			if (IsLoaded)
			{
				UiObject.transform.SetAsLastSibling();
			}
		}

		public void Unload()
		{
			ResourceManager.DestoryObject(UiObject);
			UiObject = null;
			IsLoaded = false;
			IsShow = false;
		}
	}
}
