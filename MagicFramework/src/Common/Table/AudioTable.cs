/*
 * Row type for the audio table: reads an AudioType, a path and a float volume from consecutive
 * columns, in that order, as ReadIndex advances.
 */
using System;
using LitJson;
using MagicFramework.Manager.PlatformLayer.Audio;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Manager.PlatformLayer.Table;

namespace MagicFramework.Common.Table
{
    public class AudioTable : TableDataLoader
    {
        public AudioType Type;
        public string Path;
        public float Volume;

        public AudioTable(int id, string[] data) : base(id, data)
        {
            Type = ToEnum<AudioType>(data[ReadIndex++]);
            Path = data[ReadIndex++];
            Volume = ToFloat(data[ReadIndex++]);
        }
    }
}
