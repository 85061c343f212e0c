/*
 * Holds the message box widgets, each field bound through UiComponent to a child with the given
 * name. MessageBoxController sets these texts and hooks these two buttons.
 */
using MagicFramework.Manager.PlatformLayer.UI;
using UnityEngine.UI;

namespace MagicFramework.Common.UI.MessageBox
{
    public class MessageBoxView:UiView
    {
        [UiComponent("MessageText")]
        public Text MessageText;

        [UiComponent("ConfirmText")]
        public Text ConfirmText;

        [UiComponent("CanelText")]
        public Text CanelText;

        [UiComponent("ConfirmButton")]
        public Button ConfirmButton;

        [UiComponent("CanelButton")]
        public Button CanelButton;
    }
}
