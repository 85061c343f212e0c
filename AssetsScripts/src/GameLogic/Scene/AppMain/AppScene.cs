/*
 * Drives the main app scene: it reacts to platform commands registered in InitEventHandler, plays
 * a timed opening the first time the main view is requested, switches between the scene camera and
 * a video camera for media playback, updates the weather and passes scene clicks to the role.
 * LoadComponent must run before InitEventHandler, because InitEventHandler subscribes to the media
 * player that LoadComponent finds. The isStartuping flag is set only during the opening coroutine,
 * and while it is set Update does not handle clicks.
 */
using System.Collections;
using Assets.Scripts.FSM;
using Assets.Scripts.GameLogic.Role;
using Assets.Scripts.GameLogic.Scene;
using Assets.Scripts.GameLogic.Scene.AppMain;
using Assets.Scripts.GameLogic.Scene.ToothBrush;
using Assets.Scripts.Test;
using Assets.Scripts.UI.App;
using Assets.Scripts.UI.Phone;
using Assets.Scripts.UI.PlayMedia;
using DG.Tweening;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Common.Scene;
using MagicFramework.Manager.LogicLayer.Role;
using MagicFramework.Manager.LogicLayer.Role.Actor;
using MagicFramework.Manager.PlatformLayer.Audio;
using MagicFramework.Manager.PlatformLayer.Platform;
using MagicFramework.Manager.PlatformLayer.Scene;
using MagicFramework.Manager.PlatformLayer.UI;
using MagicFramework.Tools;
using MagicFramework.Farmework.Core;
using UnityEngine;

namespace Assets.Scripts.GameLogic.Scene.AppMain
{
    public class AppScene : AppSceneBase
    {
        /// <summary>
        /// True from the start of LoadSceneAnim until the main UI is shown; while it is set Update
        /// ignores clicks.
        /// </summary>
        private bool isStartuping;
        private GameObject sceneObject;

        private WeatherOperate weather;
        public AppState CurrentStates;

        private Camera sceneCamera;
        private Camera videoCamera;

        /// <summary>
        /// Only the first UpdateMainView event plays the opening; later ones just refresh the main view.
        /// </summary>
        private bool isFirstLogin = true;

        private MediaPlayerCtrl mediaPlayerController;

        /// <summary>
        /// Every renderer under the scene object, including inactive ones; the opening fades these
        /// from clear to white.
        /// </summary>
        private Renderer[] sceneRenderers;

        /// <summary>
        /// Handler for UpdateMainView, and also called directly with null from Init in the editor.
        /// In the editor the scene, role and UI appear at once with no animation; on a device the
        /// timed coroutine shows them.
        /// </summary>
        private void PlatformOpenMainScene(object obj)
        {
            if (!isFirstLogin)
            {
                AppUi.UpdateMainView(obj);
                return;
            }
            isFirstLogin = false;
            if (Application.isEditor)
            {
                sceneObject.SetActive(true);
                Role.Enable = true;
                Role.SetAction(ActionDef.Idle, true);
                AppUi.Show();
                Role.ShadowEnable = true;
            }
            else
            {
                StartCoroutine(LoadSceneAnim(obj));
            }

        }

        private IEnumerator LoadSceneAnim(object obj)
        {
            // Each renderer starts fully transparent; reading material gives each renderer its own
            // material instance, so the fade works on those instances.
            foreach (var sceneRenderer in sceneRenderers)
            {
                sceneRenderer.material.color = Color.clear;
            }

            // Timeline from here: the role appears at 2.1 s; at 8.1 s the scene object activates
            // and fades in over 1 s, the UI shows and clicks are accepted; the shadow turns on at
            // 11.1 s.
            isStartuping = true;
            AudioManager.PlayAudio( 3);
            weather.gameObject.SetActive(false);
            yield return new WaitForSeconds(2);
            // The role is enabled at zero scale and given the StartUp action, then grows to full
            // size 0.1 s later.
            Role.LocalScale = Vector3.zero;
            Role.Enable = true;
            Role.SetAction(ActionDef.StartUp, true);
            yield return new WaitForSeconds(.1f);
            Role.LocalScale = Vector3.one;
            yield return new WaitForSeconds(6);
            sceneObject.SetActive(true);

            foreach (var sceneRenderer in sceneRenderers)
            {
                sceneRenderer.material.DOColor(Color.white, 1);
            }
            AppUi.Show();
            AppUi.UpdateMainView(obj);
            // Cleared before the last wait, so clicks are accepted during the 3 s before the
            // shadow appears.
            isStartuping = false;
            weather.gameObject.SetActive(true);
            yield return new WaitForSeconds(3);
            Role.ShadowEnable = true;
        }

        public AppController AppUi
        {
            get { return GuiManager.GetUiController<AppController>(); }
        }

        public PlayMediaController PlayMediaUi
        {
            get { return GuiManager.GetUiController<PlayMediaController>(); }
        }

        /// <summary>
        /// Maps platform commands to handlers. A normal video end and any playback error both go
        /// through StopMediaPlayer, so the scene camera and main UI come back either way; the error
        /// codes are ignored.
        /// </summary>
        protected override void InitEventHandler()
        {
            RegisterEvent(UnityCommondType.PlayVideo, PlayVideoHandler);
            RegisterEvent(UnityCommondType.PlayVideoState, PlayVideoStateHandler);
            RegisterEvent(UnityCommondType.UpdateMainView, PlatformOpenMainScene);
            RegisterEvent(UnityCommondType.OpenScene, OpenSceneHandler);
            mediaPlayerController.OnEnd += StopMediaPlayer;
            mediaPlayerController.OnVideoError += (errorCode, errorCodeExtra) =>
            {
                StopMediaPlayer();
            };
            RegisterEvent(UnityCommondType.UpdateWeather, UpdateWeather);
        }

        /// <summary>
        /// The argument must be a SmartIdData; any other type throws an InvalidCastException at the
        /// cast.
        /// </summary>
        private void OpenSceneHandler(object arg)
        {
            SmartIdData smart = (SmartIdData)arg;
            OpenSmartHomeControl(smart.SmartType, smart.SmartId);
        }

        private void UpdateWeather(object arg)
        {
            // The prefab load is delayed by three frames through CoroutineHelper; the argument
            // must be a WeatherPlatformData.
            CoroutineHelper.AddCallBackInFrames(() =>
            {
                weather.LoadWeatherPrefab(((WeatherPlatformData)arg).weatherBean.result.today.weather_id.fa);
            }, 3);
        }

        /// <summary>
        /// Does nothing when the video camera or the player is missing; states other than Pause,
        /// Play and Stop are ignored.
        /// </summary>
        private void PlayVideoStateHandler(object arg)
        {
            StatePaltformData state = (StatePaltformData)arg;
            if (videoCamera != null && mediaPlayerController != null)
            {
                switch (state.GetPlayVideoState())
                {
                    case PlayVideoState.Pause:
                        mediaPlayerController.Pause();
                        break;
                    case PlayVideoState.Play:
                        mediaPlayerController.Play();
                        break;
                    case PlayVideoState.Stop:
                        StopMediaPlayer();
                        break;
                }
            }
        }

        /// <summary>
        /// Reverses what PlayVideoHandler and its first-frame callback set up: the player is
        /// unloaded, screen sleep returns to the system setting, the scene camera replaces the
        /// video camera and the main UI replaces the media UI.
        /// </summary>
        private void StopMediaPlayer()
        {
            mediaPlayerController.Stop();
            mediaPlayerController.UnLoad();
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            sceneCamera.enabled = true;
            videoCamera.enabled = false;
            PlayMediaUi.Hide();
            AppUi.Show();
        }

        /// <summary>
        /// The video camera turns on at once, but the scene camera stays on until the first frame
        /// is ready; only then does the main UI hide and the screen stop sleeping. Any previous
        /// media is unloaded before the new url is loaded.
        /// </summary>
        private void PlayVideoHandler(object arg)
        {
            PlayVideoPlatformData data = (PlayVideoPlatformData)arg;

            if (videoCamera != null && mediaPlayerController != null)
            {
                videoCamera.enabled = true;
                AppUi.LoadingState = true;
                mediaPlayerController.UnLoad();
                mediaPlayerController.Load(data.url);

                CoroutineHelper.StartCoroutine(mediaPlayerController.PlayWaitMediaReady());
                // Assigned, not added, so each new video replaces the previous callback.
                mediaPlayerController.OnVideoFirstFrameReady = () =>
                {
                    sceneCamera.enabled = false;
                    Screen.sleepTimeout = SleepTimeout.NeverSleep;
                    AppUi.Hide();
                    PlayMediaUi.Show();
                };
            }
        }

        public void Update()
        {
            // A left click reaches the role only when the scene camera is active, the opening is
            // not running and the pointer is not over UI; the name of the nearest collider hit is
            // passed on.
            if (Input.GetMouseButtonDown(0) && sceneCamera.isActiveAndEnabled
                && !isStartuping && !UITool.IsPointerOverGameObject())
            {
                var ray = sceneCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    Role.OnClickRole(hit.collider.name);
                }
            }
        }

        protected override void LoadComponent()
        {
            base.LoadComponent();
            // The base class enables the role after loading it; it is turned off again here so it
            // stays hidden until the opening or the editor path enables it.
            Role.Enable = false;

            sceneCamera = gameObject.GetChildByName("SceneCamera").GetComponent<Camera>();
            sceneCamera.enabled = true;

            weather = gameObject.GetChildByName("WeatherPos").AddComponent<WeatherOperate>();

            videoCamera = gameObject.GetChildByName("Video").GetComponent<Camera>();
            mediaPlayerController = videoCamera.GetComponentInChildren<MediaPlayerCtrl>();

            sceneObject = gameObject.GetChildByName("Scene");
            sceneObject.SetActive(false);
            // The true argument includes inactive children, which is needed because the scene
            // object was deactivated just above.
            sceneRenderers = sceneObject.GetComponentsInChildren<Renderer>(true);
            GuiManager.GetUiController<PhoneController>();
        }

        protected override void Init()
        {
            base.Init();
            GuiManager.Orientation = UiOrientation.Landscape;
            // In the editor no UpdateMainView event arrives, so the main scene is opened straight away.
            PaltformManager.PlatformInterface.ShowLoginView();
            if (Application.isEditor)
            {
                PlatformOpenMainScene(null);
            }
        }

        /// <summary>
        /// A toothbrush also loads the ToothBrush scene and starts LogOutputHandler.Watch; every
        /// type, toothbrush included, is then passed on to the platform view.
        /// </summary>
        public void OpenSmartHomeControl(int smartType, string id)
        {
            var localSmartType = (SmartType) smartType;
            if (localSmartType == SmartType.Toothbrush)
            {
                SceneManager.LoadScene(SceneType.ToothBrush, true, false);
                LogOutputHandler.Watch.Start();
            }

            PaltformManager.PlatformInterface.ShowSmartHomeControlView((int) localSmartType, id);
        }

        /// <summary>
        /// Hide, Show and Unload each run the base behaviour first, which toggles or unloads the
        /// role, and then do the same to the main UI.
        /// </summary>
        public override void Hide()
        {
            base.Hide();
            AppUi.Hide();
        }

        public override void Show()
        {
            base.Show();
            AppUi.Show();
        }

        public override void Unload()
        {
            base.Unload();
            weather.Unload();
            AppUi.Unload();
        }

        public override SceneType SceneType
        {
            get { return SceneType.Main; }
        }
    }
}
