/*
 * Exposes the voice button that the media controller wires to the platform's voice input.
 */
using Assets.Scripts.GameLogic.Config;
using MagicFramework.Manager.PlatformLayer.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.PlayMedia
{
    public class PlayerMediaView : UiView
    {
        [UiComponent("Button_Voice")]
        public Button ButtonVoice;
    }
}
