/*
 * Portrait is 0 and Landscape is 1, so default(UiOrientation) is Portrait.
 */
namespace MagicFramework.Manager.PlatformLayer.UI
{
    /// <summary>
    /// UI界面摆放
    /// </summary>
    public enum UiOrientation
    {
        Portrait,
        Landscape
    }
}
