using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts the Player as its own process, as a user does, hands it commands on standard input
    /// and gives back what it printed.
    /// </summary>
    public static class PlayerRun
    {
        public static string Run(string commands, params string[] options)
        {
            var info = new ProcessStartInfo("dotnet")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
            foreach (var option in options)
            {
                info.ArgumentList.Add(option);
            }
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                process.StandardInput.Write(commands.Replace("\r", ""));
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(120000), "the Player did not end");
                return output + error.Result;
            }
        }

        /// <summary>
        /// Every `screen` dump in the output, in order, as lines.
        /// </summary>
        public static string[][] Screens(string output)
        {
            return output.Replace("\r", "").Split("\nscreen ").Skip(1).Select(dump => ("screen " + dump).Split('\n')).ToArray();
        }

        /// <summary>
        /// The lines of the last `screen` dump in the output.
        /// </summary>
        public static string[] LastScreen(string output)
        {
            var lines = output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
            var start = Array.FindLastIndex(lines, l => l.StartsWith("screen "));
            return lines.Skip(start).TakeWhile((l, i) => i == 0 || !l.StartsWith("screen ")).ToArray();
        }

        /// <summary>
        /// The line of the screen dump that shows the object, trimmed.
        /// </summary>
        public static string Line(string[] screen, string objectName)
        {
            return screen.Select(l => l.Trim()).FirstOrDefault(l => l == objectName || l.StartsWith(objectName + " "));
        }
    }
}
