using UnityEngine;

namespace MagicFramework.Tools
{
	/// <summary>
	/// object 扩展方法
	/// </summary>
	public static  class ObjectTools
	{
		public delegate bool ForeachChildFunction(Object obj);

		/// <summary>
		/// Tests every direct child before descending, then recurses into each child in order,
		/// stopping at the first child for which func returns true. obj itself is never tested.
		/// </summary>
		public static bool ForEachChild(this GameObject obj, ForeachChildFunction func)
		{
			var t = obj.transform;
			for (var i = 0; i < t.childCount; i++)
			{
				var o = t.GetChild(i).gameObject;
				if (func(o))
				{
					return true;
				}
			}

			for (var i = 0; i < t.childCount; i++)
			{
				var o = t.GetChild(i).gameObject;

				if (ForEachChild(o, func))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the first descendant with a matching name in that search order, or logs and
		/// returns null.
		/// </summary>
		public static GameObject GetChildByName(this GameObject obj, string name)
		{
			Object ret = null;
			ForeachChildFunction func = o =>
			{
				var findThis = o.name.Equals(name);
				// ret ends up holding the match, because the search stops as soon as func returns
				// true.
				ret = findThis ? o : null;
				return findThis;
			};
			ForEachChild(obj, func);
			if (ret == null)
			{
				LogTool.LogError("GameObject:{0} can't find child Name :{1}", obj.name,name);
			}
			return (GameObject) ret;
		}
	}
}
