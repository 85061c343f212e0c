/*
 * Timer callback that receives the timer id, a caller-supplied argument and the TimeObject.
 */
namespace MagicFramework.Manager.PlatformLayer.Time
{
    public delegate void TimeHanlder(int timeId, object arg, TimeObject timer);
}
