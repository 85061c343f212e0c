/*
 * SetData looks up the CommandTable for the command type and deserializes the JSON text into TData
 * with LitJson; GetData and GetTable return those results. Both are null before SetData, and Table
 * stays null for a type with no registered row.
 */
using LitJson;
using MagicFramework.Common.Table;
using MagicFramework.Manager.PlatformLayer.Platform;

namespace MagicFramework.Common.Platform.Data
{
    public class PlatformCommandData<TData> : ICommandData where TData : class
    {
        protected TData Data;

        protected CommandTable Table { get; private set; }

        public void SetData(UnityCommondType type, string data)
        {
            Table = CommandTable.GetCommandTable(type);
            Data = JsonMapper.ToObject<TData>(data);
        }

        public object GetData()
        {
            return Data;
        }

        public CommandTable GetTable()
        {
            return Table;
        }
    }
}
