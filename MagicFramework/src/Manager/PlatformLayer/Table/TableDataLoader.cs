/*
 * Base class for table records built from one comma-split text row. The constructor keeps the row
 * id. LoadFinishProcess is a hook that runs once every table has loaded. The protected converters
 * turn raw cell strings into typed values.
 */
using System;
using MagicFramework.Tools;
using UnityEngine;

namespace MagicFramework.Manager.PlatformLayer.Table
{

	public abstract class TableDataLoader : IData
	{
		protected int Id;
		protected int ReadIndex = 1;//id始终为第一项

		protected TableDataLoader(int id, string[] data)
		{
			Id = id;
		}


		public virtual void LoadFinishProcess(TableManager manager)
		{
				
		}
		#region 工具方法

		/// <summary>
		/// 转化bool类型
		/// </summary>
		protected bool ToBool(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				LogTool.LogError("table data error,bool can't fill empty table{0}", GetType().FullName);
				return false;
			}
			// Only "true" or "false", in any letter case, are accepted; any other text is logged
			// and gives false.
			switch (str.ToUpper())//不区分大小写
			{
				case "TRUE":
					return true;
				case "FALSE":
					return false;
			}
			LogTool.LogError("table data error,bool can't fill {0},table {1}", str, GetType().FullName);
			return false;
		}

		/// <summary>
		/// 转换枚举类型
		/// </summary>
		protected T ToEnum<T>(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return default(T);
			}
			// A name not defined in the enum makes Enum.Parse throw.
			return (T) Enum.Parse(typeof (T), str, true);
		}

		/// <summary>
		/// 转换int类型
		/// </summary>
		protected int ToInt(string str)
		{
			// Null or empty input gives -1, but a non-empty string that fails to parse gives 0,
			// because TryParse writes 0 to its out value on failure.
			var changeResultInt = -1;

			if (!string.IsNullOrEmpty(str))
			{
				int.TryParse(str, out changeResultInt);
			}
			return changeResultInt;
		}

		protected int[] ToIntArray(string str)
		{
			// Cells are separated by '|', so "3|x|" becomes [3, 0, -1] through ToInt.
			string[] chs = str.Split('|');
			int[] nums = new int[chs.Length];

			for (int i = 0; i < chs.Length; i++)
			{
				nums[i] = ToInt(chs[i]);
			}
			return nums;
		}

		/// <summary>
		/// 转换float类型
		/// </summary>
		protected float ToFloat(string str)
		{
			// TryParse always overwrites the -1 start value, so empty or unparsable text gives 0.
			var changeResultFloat = -1f;
			float.TryParse(str, out changeResultFloat);
			return changeResultFloat;
		}
		#endregion
	}
}
