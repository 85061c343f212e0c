/*
 * Keeps one live instance per SceneType and switches between them. LoadScene first unloads the
 * current scene (non-additive) or hides it (additive). It then shows a cached instance, or loads
 * the prefab at scenePaths[(int)type], either at once or on the next frame. CurrentScene and
 * currentSceneDic are updated together, in SyncLoadScene and in the cached branch.
 */
using MagicFramework.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace MagicFramework.Manager.PlatformLayer.Scene
{
    public class SceneManager : Manager
    {
        
        public SceneBase CurrentScene
        {
            get; private set;
        }

        private Dictionary<SceneType, SceneBase> currentSceneDic = new Dictionary<SceneType, SceneBase>();
        /// <summary>
        /// Indexed by (int)SceneType, so this order must follow SceneType's integer values. A value
        /// past the end of the array throws IndexOutOfRangeException.
        /// </summary>
        private readonly string[] scenePaths = new string[]
        {
            "Prefab/Scene/MainScene",
            "Prefab/Scene/ToothBrushScene",
            "Prefab/Scene/WeatherScene"
        };

        public void LoadScene(SceneType type, bool isAdditive,bool isAsync = false)
        {
            if (CurrentScene != null)
            {
                // A non-additive switch drops the current scene from the table and destroys it, so
                // its type loads a fresh prefab next time. An additive switch only hides it and
                // keeps it for reuse. This happens even when the requested type is the current
                // one.
                if (!isAdditive)
                {
                    currentSceneDic.Remove(CurrentScene.SceneType);
                    CurrentScene.Unload();
                }
                else
                {
                    CurrentScene.Hide();
                }
            }

            SceneBase sceneBase;
            if (!currentSceneDic.TryGetValue(type, out sceneBase))
            {
                if (isAsync)
                {
                    StartCoroutine(AsyncLoadScene(type));
                }
                else
                {
                    SyncLoadScene(type);
                }
            }
            else
            {
                // A hidden cached scene is shown again rather than reloaded.
                sceneBase.Show();
                CurrentScene = sceneBase;
            }
        }

        private void SyncLoadScene(SceneType type)
        {
            var scenePath = scenePaths[(int)type];
            // The scene is instantiated with no parent.
            var scene = ResourceManager.LoadSceneObject(scenePath);
            if (scene != null)
            {
                // The prefab's root has to carry a SceneBase subclass for the scene to be recorded
                // and later shown, hidden or unloaded.
                var sceneBase = scene.GetComponent<SceneBase>();
                currentSceneDic.Add(type, sceneBase);
                CurrentScene = sceneBase;
            }
            else
            {
                LogTool.LogError(@"Can't load scene prefab Path:" + scenePath);
            }
        }

        /// <summary>
        /// LoadScene has already unloaded or hidden the current scene; the requested one loads
        /// and is recorded on the next frame.
        /// </summary>
        private IEnumerator AsyncLoadScene(SceneType sceneMode)
        {
            yield return null;
            SyncLoadScene(sceneMode);
        }
    }
}
