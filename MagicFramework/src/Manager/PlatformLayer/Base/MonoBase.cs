/*
 * Gives MonoBehaviour components the same manager shortcuts and tracked event registration as
 * Base, plus access to AudioManager and ObjectPoolManager. Every manager property resolves through
 * AppFacade.Instance when it is read. Names registered through RegisterEvent are remembered so
 * RemoveAllEvent can withdraw them together. SceneBase builds on this class and calls
 * RemoveAllEvent when a scene unloads.
 */
using System.Collections.Generic;
using MagicFramework.Farmework;
using MagicFramework.Farmework.Core;
using UnityEngine;
using MagicFramework.Manager.PlatformLayer.Audio;
using MagicFramework.Manager.PlatformLayer.Platform;
using MagicFramework.Manager.PlatformLayer.Resource;
using MagicFramework.Manager.PlatformLayer.Scene;
using MagicFramework.Manager.PlatformLayer.Table;
using MagicFramework.Manager.PlatformLayer.Time;
using MagicFramework.Manager.PlatformLayer.UI;
using MagicFramework.Tools;

namespace MagicFramework.Manager.PlatformLayer.Base
{
    public class MonoBase : MonoBehaviour
    {
        /// <summary>
        /// Command names registered by this component. A name registered twice is kept twice, and
        /// RemoveAllEvent passes each copy to the Controller.
        /// </summary>
        private readonly List<string> events = new List<string>(6);

        protected SceneManager SceneManager
        {
            get { return facade.GetManager<SceneManager>(); }
        }

        protected PlatformManager PaltformManager
        {
            get { return facade.GetManager<PlatformManager>(); }
        }

        protected CoroutineHelper CoroutineHelper
        {
            get { return facade.GetManager<CoroutineHelper>(); }
        }

        protected TimeManager TimeManager
        {
            get { return facade.GetManager<TimeManager>(); }
        }

        protected ResourceManager ResourceManager
        {
            get { return facade.GetManager<ResourceManager>(); }
        }

        protected GuiManager GuiManager
        {
            get { return facade.GetManager<GuiManager>(); }
        }

        protected AudioManager AudioManager
        {
            get { return facade.GetManager<AudioManager>(); }
        }

        protected TableManager TableManager
        {
            get { return facade.GetManager<TableManager>(); }
        }

        protected ObjectPoolManager PoolManager
        {
            get { return facade.GetManager<ObjectPoolManager>(); }
        }

        protected void RegisterEvent(UnityCommondType type, EventHandler handler)
        {
            // The enum's member name becomes the command name, matching the name that
            // PlatformManager.RecevieCommond sends under.
            RegisterEvent(type.ToString(), handler);
        }

        protected void RegisterEvent(string commandName, EventHandler handler)
        {
            // The component itself is passed as the owner, so registrations from different
            // components with the same command name are kept apart by the Controller.
            Farmework.Core.Controller.Instance.RegisterEventCommand(this, commandName, handler);
            events.Add(commandName);
        }

        protected void RemoveEvent(string commandName)
        {
            // Only the Controller side is removed. The name stays in events until RemoveAllEvent
            // clears the list.
            Farmework.Core.Controller.Instance.RemoveEventCommand(this, commandName);
        }

        protected void RemoveAllEvent()
        {
            // Removes in registration order and then empties the list. SceneBase.Unload relies on
            // this before destroying the scene object.
            for (int i = 0; i < events.Count; i++)
            {
                RemoveEvent(events[i]);
            }
            events.Clear();
        }

        protected AppFacade facade
        {
            // Read on every access and never stored, so the manager properties above always use
            // the current AppFacade.Instance.
            get
            {
                return AppFacade.Instance;
            }
        }
    }
}
