/*
 * Row type for the command table: reads a command type and three flags, then registers itself in a
 * static lookup that PlatformCommandData queries by type.
 */
using System.Collections.Generic;
using MagicFramework.Manager.PlatformLayer.Platform;
using MagicFramework.Manager.PlatformLayer.Table;
using MagicFramework.Tools;

namespace MagicFramework.Common.Table {
    public class CommandTable : TableDataLoader {
        public UnityCommondType Type;
        public bool NeedWifi;
        public bool NeedActive;
        public bool NeedClearWindow;

        public CommandTable(int id, string[] data) : base(id, data) {
            Type = ToEnum<UnityCommondType>(data[ReadIndex++]);
            NeedWifi = ToBool(data[ReadIndex++]);
            NeedActive = ToBool(data[ReadIndex++]);
            NeedClearWindow = ToBool(data[ReadIndex++]);
        }

        private static readonly Dictionary<UnityCommondType, CommandTable> Tables =
            new Dictionary<UnityCommondType, CommandTable>();

        public override void LoadFinishProcess(TableManager manager) {
            // A second row with the same Type makes Add throw ArgumentException.
            Tables.Add(Type, this);
        }

        public static CommandTable GetCommandTable(UnityCommondType type) {
            CommandTable table;
            // A missing type returns null without any log, and PlatformCommandData.SetData stores
            // that null.
            Tables.TryGetValue(type, out table);
            return table;
        }
    }
}
