/*
 * Shows a contact confirmation popup when the platform sends contact data, and reports the user's
 * choice back through PaltformManager.PlatformInterface.Contact. Picking a number sends the chosen
 * phone info with the stored type and content; quitting, or letting the auto-hide timer expire,
 * sends a request of type 3 instead. The popup also closes on a contact result or on a voice state
 * with cleanui 0. Each Hide clears the stored data and invalidates the pending timer id.
 */
using MagicFramework.Manager.PlatformLayer.UI;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using MagicFramework.Manager;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Manager.PlatformLayer.Time;
using MagicFramework.Tools;
using MagicFramework.Farmework.Core;

namespace Assets.Scripts.UI.Phone
{
    public class PhoneController : UiController<PhoneView, PhoneModel>
    {

        public override string UiPath
        {
            get
            {
                return "Phone/PhoneView";
            }
        }

        private int autoHideTimerId = int.MinValue;
        /// <summary>
        /// Delay handed to TimeManager.AddTimer for the auto-hide.
        /// </summary>
        private int autoHideTime = 60;

        public override void InitEventHanlder ()
        {
            RegisterEvent(MagicFramework.Manager.PlatformLayer.Platform.UnityCommondType.ContactComfirm, ContactComfirmHandler);
            RegisterEvent(MagicFramework.Manager.PlatformLayer.Platform.UnityCommondType.ContactResult, ContactResultHandler);
            RegisterEvent(MagicFramework.Manager.PlatformLayer.Platform.UnityCommondType.VoiceOutState, VoiceOutPutHandler);
            UiView.ButtonComfirm.onClick.AddListener(ComfirmNumberContact);
            UiView.ButtonQuit.onClick.AddListener(QuitHanlder);
        }

        private void QuitHanlder()
        {
            var data = new ContactComfirmUnityData();
            data.type = 3;
            PaltformManager.PlatformInterface.Contact(data);
            Hide();
        }

        private void VoiceOutPutHandler(object arg)
        {
            var date = (VoiceStateData)arg;
            if(date.cleanui == 0)
            {
                Hide();
            }
        }

        /// <summary>
        /// 确认订单
        /// </summary>
        public void ComfirmNumberContact()
        {
            ContactProcess(0);
        }

        private void ContactResultHandler(object arg)
        {
            Hide();
        }

        public override void Hide ()
        {
            // Clearing ContactData makes a later ContactProcess send nothing, and resetting the id
            // makes the still-pending timer's callback return without acting.
            Model.ContactData = null;
            autoHideTimerId = int.MinValue;
            base.Hide();
        }

        private void ContactComfirmHandler(object arg)
        {
            var data = (ContactComfirmPlatformData)arg;
            // An empty phone list is logged and the popup is not shown.
            if( data.phoneInfos.IsEmpty() )
            {
                LogTool.LogError("platform contact but phone info is empty");
                return;
            }
            Show();
            // Each new request starts a fresh timer; only the id stored here is honoured by
            // AutoHideHanlder.
            autoHideTimerId = TimeManager.AddTimer(autoHideTime, 1, AutoHideHanlder, this);
            Model.ContactData = data;
            UiView.UpdateContact(data, ContactProcess);
        }

        private void AutoHideHanlder(int timeid, object arg, TimeObject timer)
        {
            // Ignores a timer that belongs to an earlier request or that fires after Hide.
            if( timeid != autoHideTimerId )
                return;
            autoHideTimerId = int.MinValue;
            QuitHanlder();
        }

        /// <summary>
        /// index selects the entry in phoneInfos; the confirm button uses 0, and the view gets this
        /// method as its callback. The popup hides whether or not data was present.
        /// </summary>
        private void ContactProcess(int index)
        {
            if( Model.ContactData != null )
            {
                var d = new ContactComfirmUnityData();
                d.type = Model.ContactData.type;
                d.content = Model.ContactData.content;
                d.phoneInfo = Model.ContactData.phoneInfos[index];
                PaltformManager.PlatformInterface.Contact(d);
            }
            Hide();
        }
    }
}
