/*
 * Controls the media screen loaded from App/PlayMediaView. Its one action starts the platform's
 * voice input when the voice button is clicked.
 */
using Assets.Scripts.GameLogic.Scene.AppMain;
using MagicFramework.Manager.PlatformLayer.Scene;
using MagicFramework.Manager.PlatformLayer.UI;
using UnityEngine.Events;

namespace Assets.Scripts.UI.PlayMedia
{
    public class PlayMediaController : UiController<PlayerMediaView, NullModel>
    {
        public override void InitEventHanlder()
        {
            UiView.ButtonVoice.onClick.AddListener(OnClickVoice);
        }
        public override string UiPath
        {
            get { return "App/PlayMediaView"; }
        }

        private void OnClickVoice()
        {
            PaltformManager.PlatformInterface.StartVoiceInput();
        }
    }
}
