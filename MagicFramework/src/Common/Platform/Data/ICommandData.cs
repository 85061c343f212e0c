/*
 * Command payload contract: it is set from a command type and a message, then read back as data or
 * as a CommandTable.
 */
using MagicFramework.Common.Table;
using MagicFramework.Manager.PlatformLayer.Platform;

namespace MagicFramework.Common.Platform.Data
{
    public interface ICommandData
    {
        System.Object GetData();
        void SetData(UnityCommondType type, string message);
        CommandTable GetTable();
    }
}
