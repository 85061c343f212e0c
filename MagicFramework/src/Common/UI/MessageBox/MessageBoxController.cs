/*
 * Drives a modal message box. Show picks which of the confirm and cancel buttons are visible from
 * the MessageBoxType and fills in the message and button labels; the callback overload then stores
 * actions for the two buttons. InitEventHanlder wires the buttons to OnClickComfirm and
 * OnClickCanel, which read okAction and canelAction at click time, so the callbacks stored most
 * recently are the ones that run before the box hides.
 */
using MagicFramework.Manager;
using MagicFramework.Manager.PlatformLayer.UI;
using UnityEngine.Events;

namespace MagicFramework.Common.UI.MessageBox
{
    public class MessageBoxController:UiController<MessageBoxView,NullModel>
    {
        /// <summary>
        /// Callbacks for the confirm and cancel buttons. Only the callback overload of Show writes
        /// them, so the string overload leaves earlier ones in place.
        /// </summary>
        private UnityAction okAction = null;
        private UnityAction canelAction = null;

        public MessageBoxController()
        {
        }

        public override void InitEventHanlder()
        {
            UiView.CanelButton.onClick.AddListener(OnClickCanel);
            UiView.ConfirmButton.onClick.AddListener(OnClickComfirm);
        }

        private void OnClickComfirm()
        {
            if (okAction!=null)
            {
                okAction.Invoke();
            }
            // The box hides after the callback has run, whether or not a callback was set.
            Hide();
        }

        private void OnClickCanel()
        {
            if (canelAction!=null)
            {
                canelAction.Invoke();
            }
            Hide();
        }

        public override string UiPath
        {
            get { return "MessageBox/MessageBoxView"; }
        }

        public enum MessageBoxType
        {
            Comfirm,
            OkCanel,
            AutoDisappear,
            None,
        }

        public void Show(MessageBoxType type,string message,UnityAction okAction=null,UnityAction canelAction=null)
        {
            // Empty strings make both labels fall back to their defaults. The callbacks are
            // assigned only after the view has been filled.
            Show(type, message, "", "");
            this.okAction = okAction;
            this.canelAction = canelAction;
        }

        public void Show(MessageBoxType type,string message,string comfirm="",string canel="")
        {
            Show();
            UiView.SiblingIndex = 999;
            // Comfirm shows only the confirm button, AutoDisappear only the message.
            if (type==MessageBoxType.Comfirm||type==MessageBoxType.AutoDisappear)
            {
                UiView.CanelButton.gameObject.SetActive(false);
                UiView.ConfirmButton.gameObject.SetActive(type==MessageBoxType.Comfirm);
            }else
            {
                // OkCanel and None both show the two buttons.
                UiView.CanelButton.gameObject.SetActive(true);
                UiView.ConfirmButton.gameObject.SetActive(true);
            }
            UiView.MessageText.text = message;
            // A null or empty label falls back to a built-in default text.
            UiView.ConfirmText.text = string.IsNullOrEmpty(comfirm)?"确定":comfirm;
            UiView.CanelText.text = string.IsNullOrEmpty(canel) ? "取消" : canel;
        }

    }
}
