using System.Diagnostics;
using MagicFramework.Tools;
using UnityEngine;

namespace Assets.Scripts.Test
{
	/// <summary>
	/// Times the calls to the platform and writes log lines of a given Unity log type.
	/// </summary>
	public class LogOutputHandler
	{
		public static Stopwatch Watch = new Stopwatch();

		public static void HandleLog(string log, LogType type)
		{
			if (type == LogType.Error || type == LogType.Assert || type == LogType.Exception)
			{
				LogTool.LogError(log);
			}
			else
			{
				LogTool.Log(log);
			}
		}
	}
}
