/*
 * Gives plain (non-MonoBehaviour) classes shortcut access to the framework's managers, plus event
 * registration that can be undone in one call. Each manager property goes through
 * AppFacade.Instance on every read, so nothing is cached and the manager is looked up at the
 * moment of use. Registrations are made on the Controller singleton, keyed by this object. Each
 * command name is also recorded locally so RemoveAllEvent can withdraw all of them together.
 */
using System.Collections.Generic;
using MagicFramework.Farmework;
using MagicFramework.Farmework.Core;
using MagicFramework.Manager.PlatformLayer.Platform;
using MagicFramework.Manager.PlatformLayer.Resource;
using MagicFramework.Manager.PlatformLayer.Scene;
using MagicFramework.Manager.PlatformLayer.Table;
using MagicFramework.Manager.PlatformLayer.Time;
using MagicFramework.Manager.PlatformLayer.UI;
using MagicFramework.Tools;

namespace MagicFramework.Manager.PlatformLayer.Base
{
    public class Base
    {
        /// <summary>
        /// Names added by RegisterEvent, in call order. A name registered twice appears twice. The
        /// capacity of 6 only sizes the list at first.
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

        protected TableManager TableManager
        {
            get { return facade.GetManager<TableManager>(); }
        }

        protected void RegisterEvent(UnityCommondType type, EventHandler handler)
        {
            // The enum overload registers under the enum member's name. For example,
            // UnityCommondType.SensorDistance registers as "SensorDistance", which is the name
            // PlatformManager sends with.
            RegisterEvent(type.ToString(), handler);
        }

        protected void RegisterEvent(string commandName, EventHandler handler)
        {
            // Registers with the Controller before recording the name, so the local list only
            // holds names that have been passed to the Controller.
            Farmework.Core.Controller.Instance.RegisterEventCommand(this, commandName, handler);
            events.Add(commandName);
        }

        /// <summary>
        /// The name is not taken out of events, so a later RemoveAllEvent still passes it to
        /// RemoveEventCommand.
        /// </summary>
        protected void RemoveEvent(string commandName)
        {
            Farmework.Core.Controller.Instance.RemoveEventCommand(this, commandName);
        }

        protected void RemoveAllEvent()
        {
            // Every recorded name is removed and then the list is cleared, so a second call does
            // nothing until new registrations are made.
            for (int i = 0; i < events.Count; i++)
            {
                RemoveEvent(events[i]);
            }
            events.Clear();
        }

        protected AppFacade facade
        {
            get
            {
                return AppFacade.Instance;
            }
        }
    }
}
