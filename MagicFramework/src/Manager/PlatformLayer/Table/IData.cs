/*
 * Table data hook that receives the TableManager when loading finishes.
 */
namespace MagicFramework.Manager.PlatformLayer.Table
{
    public interface IData
    {
        void LoadFinishProcess(TableManager manager);
    }
}
