/*
 * Builds one row of the phone contact list from a loaded UI prefab. A row shows either a contact
 * name or a clickable phone number with an index label.
 */
using Assets.Scripts.GameLogic.Config;
using MagicFramework.Farmework;
using MagicFramework.Manager.PlatformLayer.Resource;
using MagicFramework.Manager.PlatformLayer.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Phone
{
    public class PhoneInfoView : UiView
    {
        Text textMain;

        [UiComponent("Text_Index")]
        Text textIndex;

        protected override void CallBackForResourceLoad()
        {
            base.CallBackForResourceLoad();
            // The main text comes from the root object of the loaded prefab, not from a named
            // child.
            textMain = UiObject.GetComponent<Text>();
        }

        public static PhoneInfoView Create(Transform parent)
        {
            PhoneInfoView infoView = new PhoneInfoView();

            // The prefab is attached with worldPositionStays false, so it keeps its own local
            // layout under the given parent.
            GameObject obj = AppFacade.Instance.GetManager<ResourceManager>().LoadUi("Phone/MultiplePhoneView", true);
            obj.transform.SetParent(parent, false);
            infoView.Load(obj);
            return infoView;
        }
        public void SetName(string name)
        {
            Show();
            textMain.text = name;
            textMain.fontSize = 30;
            textIndex.enabled = false;
        }

        public void SetNumber(string number, string index, UnityEngine.Events.UnityAction callbackAction)
        {
            Show();
            number = "   " + number;
            textMain.text = number;
            textMain.fontSize = 38;
            textIndex.text = index;
            // The click handler is attached through a Button added here, so a row that only had
            // SetName called has no click handler.
            UiObject.AddComponent<Button>().onClick.AddListener(callbackAction);

        }
    }
}
