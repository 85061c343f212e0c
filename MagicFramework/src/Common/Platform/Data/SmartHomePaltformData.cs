/*
 * Smart-home payload types. SmartHomeControlData describes one device and fills itself through a
 * chaining setter. SmartHomePaltformData carries a device command and maps it to an audio type
 * code. SmartIdData names a device for PlatformBase to open or remove, and UpdateMainViewData
 * groups device entries and offers a factory of fixed entries.
 */
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using MagicFramework.Common.Platform.Data;

namespace MagicFramework.Common.Platform.Data
{
    public class SmartHomeControlData
    {
        public string Id;

        public int Type;

        public string Name;

        /// <summary>
        /// Sets all three fields and returns the same instance, so the object can be created and
        /// filled in one expression, as UpdateMainViewData.Create does.
        /// </summary>
        public SmartHomeControlData atuo(string id, int type, string name)
        {
            this.Id = id;
            this.Type = type;
            this.Name = name;

            return this;
        }
    }

    public class SmartHomePaltformData 
    {
        public int state;
        /// <summary>
        /// Stays an empty string when the parameterless constructor is used; the four-argument
        /// constructor stores whatever it is given, null included.
        /// </summary>
        public string name=string.Empty;
        public int style;
        public int commond;

        public SmartHomePaltformData() { }

        /// <summary>
        /// The arguments are stored in the fields of the same names.
        /// </summary>
        public SmartHomePaltformData(int style,int state,int commond,string name)
        {
            this.style = style;
            this.state = state;
            this.commond = commond;
            this.name = name;
        }

        /// <summary>
        /// Maps commond to an audio type code: 0 gives 2, 1 gives 0, both 2 and 3 give 1, and any
        /// other value gives -1. For example, commond 3 returns 1 and commond 7 returns -1.
        /// </summary>
        public int GetAudioType()
        {
            int audioType = -1;

            switch(commond)
            {
                case 0:
                    //关灯语音
                    audioType = 2;
                    break;
                case 1:
                    //开灯语音
                    audioType = 0;
                    break;
                case 2:
                    //模式
                    audioType = 1;
                    break;
                case 3:
                    //模式
                    audioType = 1;
                    break; 
                default:
                    break;
            }

            return audioType;
        }
    }

    /// <summary>
    /// 调出情景设备界面
    /// </summary>
    public class SmartIdData
    {
        public string SmartId;

        /// <summary>
        /// Stays 0 when the parameterless constructor is used.
        /// </summary>
        public int SmartType = 0;

        public SmartIdData() {}

        public SmartIdData(string smartId, int smartType)
        {
            SmartId = smartId;
            SmartType = smartType;
        }
    }

    public class UpdateMainViewData
    { 
        public List<SmartHomeControlData> Smarts = new List<SmartHomeControlData>();

        /// <summary>
        /// Builds three entries that share one id: two of type Rubik and one of type Toothbrush,
        /// each cast to int.
        /// </summary>
        public static UpdateMainViewData Create()
        {
            var data = new UpdateMainViewData();
            data.Smarts.Add(new SmartHomeControlData().atuo("11111111", (int)SmartType.Rubik, "水晶1"));
            data.Smarts.Add(new SmartHomeControlData().atuo("11111111", (int)SmartType.Toothbrush, "水晶2"));
            data.Smarts.Add(new SmartHomeControlData().atuo("11111111", (int)SmartType.Rubik, "水晶3"));

            return data;
        }
    }
}
