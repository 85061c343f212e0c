/*
 * Row type for effects: six columns, read in order, give the effect path, bone name, delay,
 * lifetime, auto-delete flag and an animation name. ActionTable looks these rows up by id and
 * attaches them to its action.
 */
using UnityEngine;
using MagicFramework.Manager.PlatformLayer.Table;

namespace MagicFramework.Common.Table
{
    public class EffectTable : TableDataLoader
    {
        public string EffectPath;

        public string BoneName;

        public float DelayTime;

        public float LifeTime;

        public bool AutoDelete;

        public string DurationAnimName;

        public EffectTable(int id, string[] data) : base(id, data)
        {
            EffectPath = data[ReadIndex++];
            BoneName = data[ReadIndex++];
            DelayTime = ToFloat(data[ReadIndex++]);
            LifeTime = ToFloat(data[ReadIndex++]);
            AutoDelete = ToBool(data[ReadIndex++]);
            DurationAnimName = data[ReadIndex++];
        }
    }
}
