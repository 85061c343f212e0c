/*
 * Video playback states, with implicit values Pause 0, Play 1 and Stop 2.
 */
namespace MagicFramework.Common.Platform.Data
{
    public enum PlayVideoState
    {
        Pause,
        Play,
        Stop,
    }
}
