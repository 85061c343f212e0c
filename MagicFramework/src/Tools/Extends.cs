/*
 * Small collection helpers. DicForEach passes each key-value pair to an action, which must not
 * change the dictionary while it runs. IsEmpty tests Count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MagicFramework.Tools
{
	/// <summary>
	/// 静态扩展方法
	/// </summary>
	public static class Extends
	{
		public static void DicForEach<TKey, TValue>(this IDictionary<TKey, TValue> dict, Action<KeyValuePair<TKey, TValue>> action )
		{
			foreach (var d in dict)
			{
				action(d);
			}
		}

		public static bool IsEmpty<T>(this ICollection<T> list)
		{
			return list.Count == 0;
		}
	}
}
