namespace MagicFramework.Manager
{
    /// <summary>
    /// Marks the classes that the facade keeps as managers.
    /// </summary>
    public interface IManager
    {
    }
}
