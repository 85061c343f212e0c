/*
 * Sends a GET request with a query string and passes the UTF-8 response text to a callback, from a
 * coroutine hosted on AppFacade.Instance.
 */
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
			// data is appended after '?' as it is, so it must already be encoded; empty data
			// leaves a trailing '?'.
			var www = new WWW(url + "?" + data);
			AppFacade.Instance.StartCoroutine(Get(www, callBack));
		}

		private static IEnumerator Get(WWW www, Action<string> callBack)
		{
			yield return www;
			var error = www.error;
			var res = System.Text.Encoding.UTF8.GetString(www.bytes);
			www.Dispose();
			// A failed request is logged and does not reach the callback.
			if (!string.IsNullOrEmpty(error))
			{
				LogTool.LogError("http get error:{0}", error);
				yield break;
			}
			if (callBack != null)
			{
				callBack(res);
			}
		}
	}
}
