/*
 * Loads data tables into one map from record type to an id-keyed dictionary of records. Init fills
 * the map from comma-separated text tables, then from JSON dictionaries. Only after both does it
 * call LoadFinishProcess on every record, so records can then look up other types through GetData.
 * Lookups return null for a missing id and log when the type was never loaded.
 */
using System;
using System.Collections.Generic;
using MagicFramework.Common.Table;
using MagicFramework.Tools;
using UnityEngine;

namespace MagicFramework.Manager.PlatformLayer.Table
{
	public class TableManager : Manager
	{
		/// <summary>
		/// Each entry holds the record type used as the map key, the resource path, and the
		/// dictionary type the JSON is deserialized into.
		/// </summary>
		private Tripe<Type, string, Type>[] jsons = new[]
		{
			new Tripe<Type, string, Type>(typeof (WeatherTable), "Config/Json/weathers",
				typeof (Dictionary<string, WeatherTable>)),
			new Tripe<Type, string, Type>(typeof (SmartHomeTable), "Config/Json/SmartHome",
				typeof (Dictionary<string, SmartHomeTable>)),
		};

		private Pair<Type, string>[] tables = new[]
		{
			new Pair<Type, string>(typeof(ActionTable), "Config/Table/ActionTable"),
			new Pair<Type, string>(typeof(EffectTable), "Config/Table/EffectTable"),
				
			new Pair<Type, string>(typeof(AudioTable), "Config/Table/AudioTable")
		};

		/// <summary>
		/// Holds one entry per record type; adding a type a second time, for example from both
		/// arrays, makes Dictionary.Add throw.
		/// </summary>
		private readonly Dictionary<Type, Dictionary<int, IData>> tableDics =
			new Dictionary<Type, Dictionary<int, IData>>(64);

		protected override void Init()
		{
			LoadAllTable();
			LoadJson();
			LoadDataFinish();
		}

		public void LoadAllTable()
		{
			foreach (var t in tables)
			{
				LoadTable(t);
			}
		}

		public void LoadTable(Pair<Type, string> table)
		{
			if (tableDics.ContainsKey(table.First))
			{
				//已经加载过了
				return;
			}

			var str = ResourceManager.LoadTable(table.Second);
			if (str == null)
			{
				return;
			}
			// Rows must be separated by CRLF. Row 0 is a header and is skipped, as are empty rows
			// such as the one after a trailing CRLF.
			var strs = System.Text.RegularExpressions.Regex.Split(str, "\r\n");
			//id都是int类型
			var dic = new Dictionary<int, IData>();
			for (var i = 1; i < strs.Length; i++)
			{
				if (!string.IsNullOrEmpty(strs[i]))
				{
					var data = System.Text.RegularExpressions.Regex.Split(strs[i], ",");
					// The first cell must be an int id: a non-numeric id throws, and a duplicate
					// id makes Add throw. The record type needs a public (int, string[])
					// constructor for Activator.
					var id = int.Parse(data[0]);
					dic.Add(id, (IData) Activator.CreateInstance(table.First, id, data));
				}
			}
			tableDics.Add(table.First, dic);
		}

		private void LoadJson()
		{
			foreach (var t in jsons)
			{
				var obj = JsonTool.LoadTableData(t.Second, t.Three);
				if (obj == null)
				{
					LogTool.LogError("can't find json data from path:{0}", t.Second);
					continue;
				}
				var dic = (System.Collections.IDictionary) obj;
				var en = dic.GetEnumerator();
				var dics = new Dictionary<int, IData>(dic.Count);
				while (en.MoveNext())
				{
					var d = (System.Collections.DictionaryEntry) en.Current;
					// JSON object keys arrive as strings and must parse as int ids.
					var id = int.Parse((string) en.Key);
					dics.Add(id, (IData) d.Value);
				}
				tableDics.Add(t.First, dics);
			}
		}

		/// <summary>
		/// 加载完毕后，对数据进行加载处理
		/// </summary>
		private void LoadDataFinish()
		{
			foreach (var dics in tableDics)
			{
				foreach (var data in dics.Value)
				{
					data.Value.LoadFinishProcess(this);
				}
			}
		}

		/// <summary>
		/// Returns default(T), which is null for reference types, when the type or id is not found.
		/// </summary>
		public T GetData<T>(int id) where T : IData
		{
			return (T) GetData(typeof (T), id);
		}

		public IData GetData(Type type, int id)
		{
			Dictionary<int, IData> dics;
			IData data = null;
			if (tableDics.TryGetValue(type, out dics))
			{
				dics.TryGetValue(id, out data);
			}
			else
			{
				LogTool.LogError("can't find type {0} form tabledic", type.Name);
			}
			return data;
		}
	}
}
