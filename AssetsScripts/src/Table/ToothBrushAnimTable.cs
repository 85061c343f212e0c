/*
 * Defines one brushing step (tooth, duration, stroke type) and a loader that builds the list of
 * steps from pipe-separated config rows.
 */
using System.Collections.Generic;

using MagicFramework.Manager.PlatformLayer.Table;
using MagicFramework.Tools;

using LitJson;

namespace Assets.Scripts.Table
{
	public class ToothBrushAnimData
	{
		public int ToothIndex;
		public float BrushTime;
		public int BrushType;

		public MagicFramework.Manager.LogicLayer.Role.Actor.ActionDef GetBrushAction()
		{
			// A BrushType outside 0 to 2 yields ActionDef.Max.
			var d = MagicFramework.Manager.LogicLayer.Role.Actor.ActionDef.Max;
			switch( BrushType )
			{
				case 0:
					d = MagicFramework.Manager.LogicLayer.Role.Actor.ActionDef.InsideBrush;
					break;
				case 1:
					d = MagicFramework.Manager.LogicLayer.Role.Actor.ActionDef.OutsideBrush;
					break;
				case 2:
					d = MagicFramework.Manager.LogicLayer.Role.Actor.ActionDef.OcclusalBrush;
					break;
			}
			return d;
		}

		/// <summary>
		/// Teeth 0-2 and 6-8 give 0, teeth 3-5 and 9 upward give 1; e.g. ToothIndex 4 gives 1.
		/// </summary>
		public int IsLeft { get { return (ToothIndex < 3 || (ToothIndex > 5) && ToothIndex < 9) ? 0 : 1; } }
		/// <summary>
		/// Teeth 0-5 give 0, tooth 6 and above give 1.
		/// </summary>
		public int IsUp { get { return ToothIndex < 6 ? 0 : 1; } }
	}

	public class ToothBrushAnimTable : TableDataLoader {

		public List<ToothBrushAnimData> AnimDatas = new List<ToothBrushAnimData>();

		public ToothBrushAnimTable(int id, string[] data ):base(id, data)
		{
			// Rows start at index 1, so data[0] is never parsed as a step. A row like "4|2.5|1"
			// becomes tooth 4, brush time 2.5, BrushType 1; rows with other than three fields are
			// logged and dropped, and empty rows are skipped.
			for( var i = 1; i < data.Length; i ++ )
			{
				if( string.IsNullOrEmpty(data[i]))
					continue;
				var strs = data[i].Split('|');
				if( strs.Length != 3 )
				{
					LogTool.LogError("tooth brush anim data length err,id:{0},index:{1},data:{2}", id, i, JsonMapper.ToJson(strs));
				}
				else
				{
					AnimDatas.Add(new ToothBrushAnimData()
					{
						ToothIndex 	= ToInt(strs[0]),
						BrushTime 	= ToFloat(strs[1]),
						BrushType 	= ToInt(strs[2])
					});
				}
			}
		}
	}
}
