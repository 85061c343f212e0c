using System;
using System.Collections;
using MagicFramework.Farmework;
using UnityEngine;

namespace MagicFramework.Tools
{
	public class HttpTool
	{
		public static void Get(string url, string data, Action<string> callBack)
		{
			if (string.IsNullOrEmpty(url))
			{
				LogTool.Log("can't get null url");
				return;
			}
			var load = url + "?"  + data;
			var www = new WWW(load);
			AppFacade.Instance.StartCoroutine(Get(www, callBack));
		}

		private static IEnumerator Get(WWW www, Action<string> callBack)
		{
			yield return www;
			var res = System.Text.Encoding.UTF8.GetString(www.bytes);
			if (callBack != null)
			{
				callBack(res);
			}
		}
	}
}
