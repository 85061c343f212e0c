/*
 * Row type for the action table. The constructor reads four columns. Once loading is finished,
 * each row resolves its effect ids into EffectTable rows and registers itself in a static lookup
 * keyed by ActionDef.
 */
using System.Collections.Generic;
using MagicFramework.Farmework;
using MagicFramework.Manager.LogicLayer.Role.Actor;
using MagicFramework.Manager.PlatformLayer.Table;
using MagicFramework.Tools;
using UnityEngine;

namespace MagicFramework.Common.Table {
    public class ActionTable : TableDataLoader {
        public ActionDef ActionType;
        public int Priority;
        public int InteractId;

        private readonly int[] effectIds;
        public List<EffectTable> Effects = new List<EffectTable>();
        
        public ActionTable(int id, string[] data) : base(id, data) {
            // Columns are read in order as ReadIndex advances, so reordering these lines changes
            // which column feeds which field.
            ActionType = ToEnum<ActionDef>(data[ReadIndex++]);
            Priority = ToInt(data[ReadIndex++]);
            InteractId = ToInt(data[ReadIndex++]);
            effectIds = ToIntArray(data[ReadIndex++]);
        }

        private static readonly Dictionary<ActionDef, ActionTable> Tables =
            new Dictionary<ActionDef, ActionTable>();

        public override void LoadFinishProcess(TableManager manager) {
            base.LoadFinishProcess(manager);
            foreach (var effectId in effectIds) {
                // Effects keep the order of the ids in the column.
                Effects.Add(manager.GetData<EffectTable>(effectId));
            }
            // Dictionary.Add throws ArgumentException if two rows share an ActionType; the static
            // map also outlives any single load.
            Tables.Add(ActionType, this);
        }

        public static ActionTable GetActionTable(ActionDef type) {
            ActionTable table;
            if (!Tables.TryGetValue(type, out table)) {
                // A missing type logs an error and still returns null.
                LogTool.LogError("can't find actiontable name:{0}", type.ToString());
            }
            return table;
        }
    }
}
