/*
 * Holds one instance setting: a sleep timeout of 60.
 */
namespace Assets.Scripts.GameLogic.Config
{
    public class ActionConstants
    {
        public int RublikTimeOutSleepTime = 60;
    }
}
