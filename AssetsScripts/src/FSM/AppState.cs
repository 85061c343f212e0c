/*
 * Names the application states, with Idle as the explicit zero value.
 */
namespace Assets.Scripts.FSM
{
    public enum AppState
    {
        Idle = 0,
        ToothBrush,
    }
}
