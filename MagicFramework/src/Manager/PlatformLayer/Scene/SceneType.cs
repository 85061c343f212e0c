/*
 * Selectable scenes, with implicit values Main 0, ToothBrush 1 and Weather 2.
 */
namespace MagicFramework.Manager.PlatformLayer.Scene
{
    public enum SceneType
    {
        Main,
        ToothBrush,
        Weather
    }
}
