/*
 * Holds a pending toothbrush prize and the last Bluetooth state, initially int.MinValue.
 */
using MagicFramework.Common.Platform.Data;
using MagicFramework.Manager.PlatformLayer.UI;

namespace Assets.Scripts.UI.ToothBrush
{
    public class ToothBrushModel : UiModel
    {
        public ToothBrushPrizePlatformData ToothPrizeData;

        public int BleState = int.MinValue;

    }
}
