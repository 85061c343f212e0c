/*
 * Carries the contact-confirmation platform data for the phone view's model.
 */
using MagicFramework.Common.Platform.Data;
using MagicFramework.Manager.PlatformLayer.UI;

namespace Assets.Scripts.UI.Phone
{
    public class PhoneModel : UiModel
    {
        public ContactComfirmPlatformData ContactData;
    }
}
