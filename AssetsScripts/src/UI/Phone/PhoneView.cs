/*
 * Renders a contact-confirmation prompt from platform data in one of three layouts: a bare number
 * when the first entry has no name, a single named contact, or a list of several contacts.
 * UpdateContact first clears the rows left by the previous call, then picks the layout and trims
 * the message text. For several contacts it hands off to UpdatePhoneInfos, which builds name and
 * number rows through PhoneInfoView and reports a clicked row's position back through the supplied
 * callback. GetNumberStr strips dashes and shortens long numbers in every layout.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.GameLogic.Config;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Manager.PlatformLayer.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Phone
{
    public class PhoneView : UiView
    {
        [UiComponent("Icon_Type")]
        public Image MessageType;

        [UiComponent("ContactsMode")]
        public Transform ContactsMode;

        [UiComponent("NumberMode")]
        public Transform NumberMode;

        [UiComponent("Text_Number")]
        public Text TextNumber;

        [UiComponent("Text_Message")]
        public Text TextMessage;

        [UiComponent("Button_Comfirm")]
        public Button ButtonComfirm;

        [UiComponent("Button_Quit")]
        public Button ButtonQuit;

        [UiComponent("Content")]
        public Transform GridContacts;

        [UiComponent("MultipleContacts")]
        public RectTransform MultipleContacts;

        [UiComponent("SingleContact")]
        public Transform SingleContact;

        [UiComponent("Text_Name")]
        public Text TextName;

        [UiComponent("Text_Second")]
        public Text TextSecond;

        [UiComponent("Text_MultMessage")]
        public Text TextMultMessage;

        /// <summary>
        /// Rows created by UpdatePhoneInfos, kept so the next UpdateContact can unload them before
        /// it rebuilds the list.
        /// </summary>
        readonly List<PhoneInfoView> infoViews = new List<PhoneInfoView>();

        public void UpdateContact(ContactComfirmPlatformData data, Action<int> contactProcess)
        {
            // Tracked rows are unloaded first, and the loop below then destroys whatever children
            // are still under the grid.
            foreach (PhoneInfoView phoneInfoView in infoViews)
            {
                phoneInfoView.Unload();
            }
            infoViews.Clear();
            for (int i = 0; i < GridContacts.childCount; i++)
            {
                Transform child = GridContacts.transform.GetChild(i);
                if (child != GridContacts)
                {
                    ResourceManager.DestoryObject(child.gameObject);
                }
            }

            // The confirm button is made visible again on every call because the multi-contact
            // branch hides it.
            ButtonComfirm.gameObject.SetActive(true);

            // Type 1 selects one icon, and every other type selects the other.
            MessageType.sprite = ResourceManager.LoadSprite("Message/" + (data.type == 1 ? "5_tp" : "6_mg"));
            // Only the first entry's name decides the layout. A null or empty name means number
            // mode even if later entries have names, and phoneInfos must hold at least one entry
            // or this index throws.
            bool isNumberMode = string.IsNullOrEmpty(data.phoneInfos[0].name);
            NumberMode.gameObject.SetActive(isNumberMode);
            ContactsMode.gameObject.SetActive(!isNumberMode);
            var contentstr = string.IsNullOrEmpty(data.content) ? "【内容为空】" : data.content;
            // Content longer than 9 characters is cut to its first 8 plus "...". A 10-character
            // message shows 8 characters and the ellipsis, while a 9-character message is kept
            // whole.
            contentstr = contentstr.Length > 9 ? contentstr.Substring(0, 8) + "..." : contentstr;
            if (isNumberMode)
            {

                TextNumber.text = GetNumberStr(data.phoneInfos[0].number);

                TextMessage.text = contentstr;

                // The message line is shown only for type 2, so for other types only the number is
                // visible.
                TextMessage.enabled = data.type == 2;
            }
            else
            {
                var unmulpple = data.phoneInfos.Count == 1;
                MultipleContacts.gameObject.SetActive(!unmulpple);
                SingleContact.gameObject.SetActive(unmulpple);

                TextMultMessage.enabled = !unmulpple;
                if (unmulpple)
                {
                    TextName.text = data.phoneInfos[0].name;

                    // The second line shows the number for type 1 and the trimmed content for
                    // every other type.
                    TextSecond.text = data.type == 1 ? GetNumberStr(data.phoneInfos[0].number) : contentstr;
                }
                else
                {
                    ButtonComfirm.gameObject.SetActive(false);
                    // Sets the panel height to 290 for type 1 and 260 otherwise, keeping the
                    // current width.
                    MultipleContacts.sizeDelta = new Vector2(MultipleContacts.sizeDelta.x, data.type == 1 ? 290 : 260);
                    TextMultMessage.enabled = data.type == 2;
                    TextMultMessage.text = contentstr;
                    UpdatePhoneInfos(data, contactProcess);

                }
            }

        }

        /// <summary>
        /// Adds a name header the first time each distinct name appears, then a numbered row for
        /// every entry, each appended at the end of the grid. A name seen earlier gets no second
        /// header, so with names A, B, A the third number row appears beneath B's header. The
        /// callback receives the entry's zero-based index.
        /// </summary>
        void UpdatePhoneInfos(ContactComfirmPlatformData data, Action<int> contactProcess)
        {

            HashSet<string> existName = new HashSet<string>();

            for (int i = 0; i < data.phoneInfos.Count; i++)
            {
                PhoneInfo phoneInfo = data.phoneInfos[i];

                string number = GetNumberStr(phoneInfo.number);

                if (!existName.Contains(phoneInfo.name))
                {
                    PhoneInfoView nameInfo = PhoneInfoView.Create(GridContacts);
                    nameInfo.SetName(phoneInfo.name);
                    nameInfo.SetLastSiblingIndex();
                    existName.Add(phoneInfo.name);

                    infoViews.Add(nameInfo);
                }
                // Circle labels start at index 1, so entry 0 gets CircleNum[1] and the table needs
                // at least Count + 1 items.
                string index = Constants.CircleNum[i + 1];
                PhoneInfoView numberInfo = PhoneInfoView.Create(GridContacts);
                // The loop variable is copied into a local so that each callback captures its own
                // index rather than the final loop value.
                int contactIndex = i;
                numberInfo.SetNumber(number, index, () =>
                {
                    contactProcess(contactIndex);
                });
                numberInfo.SetLastSiblingIndex();

                infoViews.Add(numberInfo);
            }
        }

        private string GetNumberStr(string number)
        {
            // Dashes are removed before the length check, so "123-4567-8901" becomes the 11
            // characters "12345678901" and is kept whole. Anything longer than 11 characters after
            // removal becomes its first 11 characters plus "...".
            number = number.Replace("-", string.Empty);

            Debug.Log(number + ":::" + number.Length);
            return number.Length > 11 ? number.Substring(0, 11) + "..." : number;
        }
    }
}
