/*
 * Sends formatted messages to Unity's Debug.Log or Debug.LogError, gated by static switches.
 */
using System;
using UnityEngine;

namespace MagicFramework.Tools
{
	public class LogTool
	{
		private static bool _enableLogFile = false;
		private static bool _enableLog = true;
		private static bool _enableLogConsole = true;

		private static void Log(Action<string> action, string format, params object[] args)
		{
			// Both _enableLog and _enableLogConsole must be true for anything to be written.
			if (_enableLog == false || !_enableLogConsole)
			{
				return;
			}
			// Formatting only happens when arguments are given, so LogError("a{0}") prints the
			// text unchanged instead of throwing.
			var str = args != null && args.Length>0 ? string.Format(format, args) : format;
			action(str);
		}

		public static void Log(string log)
		{
			Log(Debug.Log, log);

		}
		public static void Log(string format, params object[] args)
		{
			Log(Debug.Log, format, args);
		}

		public static void LogError(string log)
		{
			Log(Debug.LogError, log);
		}
		public static void LogError(string format, params object[] args)
		{
			Log(Debug.LogError, format, args);
		}
	}
}
