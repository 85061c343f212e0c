/*
 * Checks the message bridge between the Player and the platform in both directions. Inbound JSON
 * lines carry a TypeId that is logged under its UnityCommondType name. Outbound calls show as
 * RecevieCommond lines with numeric TypeIds when --platform selects Android or IPhonePlayer.
 * RecordingPlatform subclasses PlatformEditor to capture UnityCallPlatform calls without a
 * process. PlatformEngineTests points file descriptor 1 at a temp file through libc dup/dup2 to
 * capture what the iOS bridge prints.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Common.Platform.Interface;
using MagicFramework.Manager.PlatformLayer.Platform;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlatformTests
    {
        /// <summary>
        /// Device t1 (Type 2) is the second button, so clicking #2 opens it.
        /// </summary>
        private const string Devices = "{\"TypeId\":200,\"Message\":{\"Smarts\":[{\"Id\":\"a1\",\"Type\":1},{\"Id\":\"t1\",\"Type\":2}]}}\n";

        [Fact]
        public void CommandsInAreParsedAndSentUnderTheirNames()
        {
            // Fourteen listed ids plus Enumerable.Range(200, 14), which yields 200 through 213.
            var types = new[] { 2, 6, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19 }.Concat(Enumerable.Range(200, 14));
            // After the valid messages come three bad lines (no Message, an unknown TypeId 999,
            // and truncated JSON), then a TypeId 12 message with state 1. The Listen animation
            // checked at the end proves that processing continued past the errors.
            var output = PlayerRun.Run(string.Concat(types.Select(t => "{\"TypeId\":" + t + ",\"Message\":{}}\n"))
                + "{\"TypeId\":6}\n{\"TypeId\":999,\"Message\":{}}\n{\"TypeId\":6,\n{\"TypeId\":12,\"Message\":{\"state\":1}}\nwait 0.5\nscreen\n");
            // Each type is logged by its enum name with an empty message, except SensorDistance,
            // which must never appear.
            Assert.All(types.Where(t => (UnityCommondType)t != UnityCommondType.SensorDistance), t => Assert.Contains("Unity commond type:" + (UnityCommondType)t + ",message:{}\n", output));
            Assert.DoesNotContain("SensorDistance", output);
            Assert.Contains("type:Log,message:\n", output);
            // The three errors must appear in exactly this order, and no other Error: lines are
            // allowed.
            Assert.Equal(new[] { "Error: platform contact but phone info is empty", "Error: can't find unitycommond name:999", "Error: JsonException: Input doesn't evaluate to proper JSON text" },
                output.Split('\n').Where(l => l.StartsWith("Error:")));
            Assert.Equal("NewWukong(Clone) Animator Listen", PlayerRun.Line(PlayerRun.LastScreen(output), "NewWukong(Clone)"));
        }

        [Fact]
        public void CommandsOutReachTheBridge()
        {
            // Doubled braces escape string.Format. Message is a JSON string, so any nested JSON in
            // it carries escaped quotes.
            const string format = "Android RecevieCommond {{\"TypeId\":{0},\"Message\":\"{1}\"}}\n";
            // The 9 s wait lets start-up finish so the buttons respond. Assert.All checks each
            // TypeId separately, so their order in the output is not tested.
            var output = PlayerRun.Run(Devices + "wait 9\nclick Button_Help\nclick Button_ScanQr\n"
                + "click Button_GenerateQr\nclick Button_RadarQr\nclick Button_AudioInput\ntouch Eye\n", "--platform", "Android");
            Assert.DoesNotContain("Error:", output);
            Assert.All(new[] { 100, 102, 103, 104, 109, 105 }, t => Assert.Contains(string.Format(format, t, ""), output));
            Assert.Contains(string.Format(format, 107, "{\\\"state\\\":1}"), output);
        }

        [Fact]
        public void IosBridgeReachesTheNativeSideAndStartsTheToothbrushOnIconOne()
        {
            // Opening t1 on IPhonePlayer must send TypeId 100 and then a 101 that carries the
            // SmartId. The scene's play button must show bluetooth1.
            var screens = CharacterTests.Screens("{\"TypeId\":213,\"Message\":{\"SmartId\":\"t1\",\"SmartType\":2}}\nwait 0.5\nscreen\n", out var output, "--platform", "IPhonePlayer");
            Assert.Contains("iOS RecevieCommond {\"TypeId\":100,\"Message\":\"\"}\n", output);
            Assert.Contains("iOS RecevieCommond {\"TypeId\":101,\"Message\":\"{\\\"SmartId\\\":\\\"t1\\\",", output);
            Assert.StartsWith("Button_Play Image bluetooth1 ", PlayerRun.Line(screens.Last(), "Button_Play"));
        }

        [Fact]
        public void QuitSendsTheLastOpenedDevice()
        {
            // Clicks a1, then t1, then Button_Home. Substring(32) strips the 32-character prefix
            // "Unity call Platform commandType:", leaving the type and its args.
            var output = PlayerRun.Run(Devices + "click SmartHomeButton(Clone) #1\nclick SmartHomeButton(Clone) #2\nwait 0.5\nclick Button_Home\nwait 0.5\n");
            Assert.Equal(new[] { "ShowLogin,args:null", "ShowSmartHomeControlView,args:{\"SmartId\":\"a1\",\"SmartType\":1}",
                "ShowSmartHomeControlView,args:{\"SmartId\":\"t1\",\"SmartType\":2}", "QuitSmartHomeControl,args:{\"SmartId\":\"t1\",\"SmartType\":2}" },
                output.Split('\n').Where(l => l.StartsWith("Unity call")).Select(l => l.Substring(32)));
        }

        /// <summary>
        /// Overrides UnityCallPlatform so nothing is sent. It records the command type, a space and
        /// the SmartId, which is empty when the argument is not SmartIdData.
        /// </summary>
        private class RecordingPlatform : PlatformEditor
        {
            public readonly List<string> Calls = new List<string>();

            protected override void UnityCallPlatform(PlatformCommandType type, object obj)
            {
                Calls.Add(type + " " + (obj as SmartIdData)?.SmartId);
            }
        }

        [Fact]
        public void RemoveLeavesTheOpenedDeviceAndQuitSendsItOnce()
        {
            // Opens a1, removes a different device b1, then quits twice. Only one Quit is
            // expected, still for a1: removing another device keeps the opened one, and the second
            // quit sends nothing.
            var platform = new RecordingPlatform();
            platform.ShowSmartHomeControlView(1, "a1");
            platform.RemoveSmartHome("b1", 1);
            platform.QuitSmartHomeControl();
            platform.QuitSmartHomeControl();
            Assert.Equal(new[] { "ShowSmartHomeControlView a1", "RemoveSmartHome b1", "QuitSmartHomeControl a1" }, platform.Calls);
        }
    }

    [Collection("Engine")]
    public class PlatformEngineTests
    {
        /// <summary>
        /// Resolved from libc, so this test needs a platform where libc exists.
        /// </summary>
        [DllImport("libc")]
        private static extern int dup(int fd);

        [DllImport("libc")]
        private static extern int dup2(int fd, int fd2);

        [Fact]
        public void IosDevTestModeCallsNativeTestThenUsesTheEditorBridge()
        {
            var file = Path.GetTempFileName();
            var go = new GameObject("Platform");
            // Application.platform is set here, and the finally block resets it to WindowsEditor
            // so later Engine tests see the editor platform.
            Application.platform = RuntimePlatform.IPhonePlayer;
            try
            {
                var manager = go.AddComponent<PlatformManager>();
                using (var capture = File.OpenWrite(file))
                {
                    // Saves the real stdout descriptor, points fd 1 at the temp file for the
                    // IosDevTestMode call, then restores it. Only output written through fd 1
                    // during the call is captured.
                    var stdout = dup(1);
                    dup2((int)capture.SafeFileHandle.DangerousGetHandle(), 1);
                    manager.IosDevTestMode();
                    dup2(stdout, 1);
                }
                Assert.Equal("iOS _Test\n", File.ReadAllText(file));
                // After the native test call, the manager must fall back to the PlatformEditor
                // bridge.
                Assert.IsType<PlatformEditor>(manager.PlatformInterface);
            }
            finally
            {
                Application.platform = RuntimePlatform.WindowsEditor;
                Object.DestroyImmediate(go);
            }
        }
    }
}
