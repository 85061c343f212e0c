/*
 * Base for data rows loaded from tables: each row holds an Id and gets a LoadFinishProcess hook,
 * empty by default, that receives the TableManager.
 */
namespace MagicFramework.Manager.PlatformLayer.Table
{
    public abstract class JsonDataLoader : IData
    {
        internal int Id;

        protected JsonDataLoader()
        {
        }

        public virtual void LoadFinishProcess(TableManager manager)
        {
        }
    }
}
