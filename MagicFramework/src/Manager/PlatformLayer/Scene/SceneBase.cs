/*
 * Base for the component on a scene's root object. Awake records that GameObject as ScenePrefab
 * and runs Init, which calls LoadComponent before InitEventHandler, so subclasses can look up
 * their components before hooking events. Show and Hide toggle the root's active state. Unload
 * withdraws the events registered through MonoBase and destroys the root at once. SceneManager
 * finds this component on the loaded prefab and drives these calls.
 */
using MagicFramework.Manager.PlatformLayer.Platform;
using MagicFramework.Manager.PlatformLayer.Resource;
using MagicFramework.Tools;

using UnityEngine;
using UnityEngine.SceneManagement;
using MagicFramework.Manager.PlatformLayer.Base;
using MagicFramework.Manager.PlatformLayer.Audio;
using MagicFramework.Manager.PlatformLayer.Table;

namespace MagicFramework.Manager.PlatformLayer.Scene
{
    public abstract class SceneBase : MonoBase
    {
        /// <summary>
        /// SceneManager removes the current scene from its table by this value, so it has to match
        /// the SceneType the prefab was loaded for.
        /// </summary>
        public abstract SceneType SceneType { get; }
        protected GameObject ScenePrefab;

        private bool enable = false;

        protected SceneBase()
        {
        }

        /// <summary>
        /// Awake runs inside Instantiate for an active prefab, so Init has finished before
        /// SceneManager gets the component.
        /// </summary>
        protected void Awake()
        {
            ScenePrefab = gameObject;
            Init();
        }

        protected virtual void Init()
        {
            LoadComponent();
            InitEventHandler();
        }

        protected virtual void InitEventHandler()
        {
        }

        public virtual void Hide()
        {
            if (ScenePrefab != null)
            {
                ScenePrefab.SetActive(false);
                enable = false;
            }
        }

        public virtual void Show()
        {
            if (ScenePrefab != null)
            {
                ScenePrefab.SetActive(true);
                enable = true;
            }
        }

        protected virtual void LoadComponent()
        {
        }

        public virtual void Unload()
        {
            // Events are withdrawn before the object is destroyed, so the Controller keeps no
            // handlers for it.
            RemoveAllEvent();
            if (ScenePrefab != null)
            {
                ResourceManager.DestoryObject(ScenePrefab);
            }
        }
    }
}
