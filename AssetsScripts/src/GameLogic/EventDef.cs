/*
 * Holds event names; AppRole resets itself when SWITCH_NATIVE fires.
 */
using Assets.Scripts.GameLogic.Scene.ToothBrush;
using Assets.Scripts.Table;

namespace Assets.Scripts.GameLogic
{

    public class EventDef
    {
        public const string SWITCH_NATIVE = "SwitchNative";
    }
}
