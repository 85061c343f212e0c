/*
 * Drives the Player process through PlayerRun with newline-separated input (JSON platform messages
 * plus click, press, touch, wait and screen commands) and asserts on what it prints: outgoing
 * platform calls and the screen dumps picked out by PlayerRun.Screens, LastScreen and Line. Most
 * tests first send the two-device message in Devices, so there are SmartHomeButton(Clone) objects
 * to click or press. Toast builds TypeId 206 messages whose answer, page index and audio flag the
 * toast tests vary. HomeScreenEngineTests instead loads the AppView prefab in-process and calls
 * ToastView's private UpdateToast through reflection, inside the shared "Engine" xUnit collection.
 */
using System.Linq;
using System.Reflection;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Common.UI.Toast;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class HomeScreenTests
    {
        /// <summary>
        /// Device a1 (Type 1) is listed first, so it becomes SmartHomeButton(Clone) #1; the device
        /// tests rely on that when they expect a1 after clicking #1. The trailing newline ends the
        /// input line.
        /// </summary>
        private const string Devices = "{\"TypeId\":200,\"Message\":{\"Smarts\":[{\"Id\":\"a1\",\"Type\":1,\"Name\":\"Crystal\"},{\"Id\":\"b2\",\"Type\":0,\"Name\":\"Watch\"}]}}\n";

        private static string Toast(string answer, int index, bool audio)
        {
            // The answer is spliced into the JSON unescaped, so it must not contain quotes or
            // backslashes. AnswerSubLength is fixed at 3, so index 0 shows as "1/3" and index 1 as
            // "2/3".
            return "{\"TypeId\":206,\"Message\":{\"Question\":\"q\",\"Answer\":\"" + answer + "\",\"AnswerSubLength\":3,\"CurrentAnswerSubIndex\":" + index
                + ",\"IsAudioOutput\":" + (audio ? "true" : "false") + "}}\n";
        }

        /// <summary>
        /// Each row opens the treasure row, touches Eye, then clicks one button. The first four
        /// rows expect the view to collapse: Treasure toggled off, grid back at y -663, character
        /// Idle. StartVoiceInput leaves the row open, with the grid at -533 and the Eye animation
        /// still playing.
        /// </summary>
        [Theory]
        [InlineData("Button_GenerateQr", "ShowGenerateQrCodeView", true)]
        [InlineData("Button_Help", "ShowHelpView", true)]
        [InlineData("Button_ScanQr", "ShowScanQrCodeView", true)]
        [InlineData("Button_RadarQr", "RadarScan", true)]
        [InlineData("Button_AudioInput", "StartVoiceInput", false)]
        public void AButtonSendsItsCommandAndANativePageCollapsesTheView(string button, string command, bool collapses)
        {
            // The 0.5 s wait lets the slide finish. Touching Eye starts the Eye animation before
            // the button is clicked, so the last assertion can tell whether the click reset the
            // character.
            var output = PlayerRun.Run(Devices + "click Button_Treasure\nwait 0.5\ntouch Eye\nclick " + button + "\nwait 0.2\nscreen\n");
            var screen = PlayerRun.LastScreen(output);
            Assert.Contains("Unity call Platform commandType:" + command + ",args:null", output);
            Assert.Equal(collapses ? "Button_Treasure Toggle off Image box_off" : "Button_Treasure Toggle on Image box_on", PlayerRun.Line(screen, "Button_Treasure"));
            Assert.Equal(collapses ? "SmartHomeGrid pos=(0, -663, 0)" : "SmartHomeGrid pos=(0, -533, 0)", PlayerRun.Line(screen, "SmartHomeGrid"));
            Assert.Equal(collapses ? "NewWukong(Clone) Animator Idle" : "NewWukong(Clone) Animator Eye", PlayerRun.Line(screen, "NewWukong(Clone)"));
        }

        [Fact]
        public void TreasureSlidesTheGridAndTheRowAndClosingLeavesDeleteMode()
        {
            // s[0] is taken right after the click, mid-slide; s[1] comes after 0.3 s, once the
            // grid has arrived. The 1.5 s press enters delete mode, and Button_Add is clicked for
            // s[2]. Closing the treasure and waiting another 0.3 s gives s[3].
            var s = PlayerRun.Screens(PlayerRun.Run(Devices + "click Button_Treasure\nscreen\nwait 0.3\nscreen\npress SmartHomeButton(Clone) 1.5\nclick Button_Add\nscreen\n"
                + "click Button_Treasure\nwait 0.3\nscreen\n"));
            Assert.NotEqual("SmartHomeGrid pos=(0, -533, 0)", PlayerRun.Line(s[0], "SmartHomeGrid"));
            Assert.Equal("SmartHomeGrid pos=(0, -533, 0)", PlayerRun.Line(s[1], "SmartHomeGrid"));
            Assert.Equal("Button_Treasure Toggle on Image box_on", PlayerRun.Line(s[1], "Button_Treasure"));
            Assert.Equal("Button_Add Toggle on Image none", PlayerRun.Line(s[2], "Button_Add"));
            Assert.NotNull(PlayerRun.Line(s[2], "Button_Close"));
            Assert.Equal("SmartHomeGrid pos=(0, -663, 0)", PlayerRun.Line(s[3], "SmartHomeGrid"));
            // Closing the row must also end delete mode, so Button_Close disappears from s[3].
            Assert.Equal("HomeHorizontal pos=(650, 0, 0)", PlayerRun.Line(s[3], "HomeHorizontal"));
            Assert.Equal("Button_Treasure Toggle off Image box_off", PlayerRun.Line(s[3], "Button_Treasure"));
            Assert.Equal("Button_Add Toggle off Image none", PlayerRun.Line(s[3], "Button_Add"));
            Assert.Null(PlayerRun.Line(s[3], "Button_Close"));
        }

        [Fact]
        public void DeviceButtonsOpenTheDeviceAndUnbindThroughTheMessageBox()
        {
            // Sequence: open device #1 once, long-press into delete mode (s[0]), click close on #1
            // to get the message box (s[1]), cancel it (s[2]), then close #1 again and confirm
            // (s[3]).
            var output = PlayerRun.Run(Devices + "click SmartHomeButton(Clone) #1\npress SmartHomeButton(Clone) 1.5\nscreen\nclick Button_Close #1\nscreen\n"
                + "click CanelButton\nscreen\nclick Button_Close #1\nclick ConfirmButton\nscreen\n");
            var s = PlayerRun.Screens(output);
            // Assert.Single proves the long press and later clicks do not open the device a second
            // time.
            Assert.Single(output.Split('\n'), l => l.Contains("commandType:ShowSmartHomeControlView,args:{\"SmartId\":\"a1\",\"SmartType\":1}"));
            Assert.Equal(2, s[0].Count(l => l.Trim() == "Button_Close Button Image none"));
            Assert.Equal("MessageText Text \"是否解除该产品与当前手机的绑定？\"", PlayerRun.Line(s[1], "MessageText"));
            Assert.NotNull(PlayerRun.Line(s[1], "ConfirmButton"));
            Assert.NotNull(PlayerRun.Line(s[1], "CanelButton"));
            Assert.Null(PlayerRun.Line(s[2], "MessageBoxView(Clone)"));
            // Cancelling removes the box but keeps both devices, and no RemoveSmartHome is sent at
            // that point.
            Assert.Equal(2, s[2].Count(l => l.Trim().StartsWith("SmartHomeButton(Clone)")));
            Assert.Single(output.Split('\n'), l => l.Contains("commandType:RemoveSmartHome,args:{\"SmartId\":\"a1\",\"SmartType\":1}"));
            // After confirming, only the label of the second device, b2 "Watch", is left.
            Assert.Equal(new[] { "Text Text \"Watch\"" }, s[3].Select(l => l.Trim()).Where(l => l.StartsWith("Text Text")).ToArray());
        }

        [Fact]
        public void ToastFadesInPagesAndFadesOutAfterThreeSeconds()
        {
            // Timeline: page "a" shown at 0 s (s[0]), 0.5 s (s[1]) and 1.1 s (s[2]); page "b" then
            // arrives and is shown at 0 s (s[3]), 2.5 s (s[4]) and 4.1 s (s[5]).
            var s = PlayerRun.Screens(PlayerRun.Run(Toast("a", 0, false) + "screen\nwait 0.5\nscreen\nwait 0.6\nscreen\n" + Toast("b", 1, false) + "screen\nwait 2.5\nscreen\nwait 1.6\nscreen\n"));
            Assert.StartsWith("Text_Question Text \"q\" a=0.0", PlayerRun.Line(s[0], "Text_Question"));
            // Toast must be listed after HomeVertical in the dump; the test compares only their
            // indices.
            Assert.True(System.Array.FindIndex(s[0], l => l.Trim() == "Toast") > System.Array.FindIndex(s[0], l => l.Trim() == "HomeVertical"));
            Assert.StartsWith("Text_Answer Text \"a\" a=0.5", PlayerRun.Line(s[1], "Text_Answer"));
            Assert.Equal("Text_AnswerSub Text \"1/3\"", PlayerRun.Line(s[2], "Text_AnswerSub"));
            Assert.Equal("Text_Question Text \"q\"", PlayerRun.Line(s[3], "Text_Question"));
            // On the second page the question stays fully opaque (no a= value), while the new
            // "2/3" counter starts its fade at a=0.03.
            Assert.Equal("Text_AnswerSub Text \"2/3\" a=0.03", PlayerRun.Line(s[3], "Text_AnswerSub"));
            Assert.Equal("Text_Answer Text \"b\"", PlayerRun.Line(s[4], "Text_Answer"));
            // 4.1 s after the last page, past the three seconds in the test name, both texts have
            // faded to alpha 0.
            Assert.Equal("Text_Question Text \"q\" a=0", PlayerRun.Line(s[5], "Text_Question"));
            Assert.Equal("Text_Answer Text \"b\" a=0", PlayerRun.Line(s[5], "Text_Answer"));
        }

        [Fact]
        public void ToastWithoutAnswerHidesItAndVoiceOutputEndFadesItOut()
        {
            // The second toast has an empty answer and IsAudioOutput true. Four and a half seconds
            // after it the question is still visible. It fades only after the TypeId 202 message
            // with state 0 arrives, checked 1.2 s later.
            var s = PlayerRun.Screens(PlayerRun.Run(Toast("a", 0, false) + "wait 1.5\n" + Toast("", 0, true) + "wait 4.5\nscreen\n{\"TypeId\":202,\"Message\":{\"state\":0}}\nwait 1.2\nscreen\n"));
            Assert.Equal("Text_Question Text \"q\"", PlayerRun.Line(s[0], "Text_Question"));
            Assert.Equal("Image_Answer Image none a=0", PlayerRun.Line(s[0], "Image_Answer"));
            Assert.Equal("Text_Question Text \"q\" a=0", PlayerRun.Line(s[1], "Text_Question"));
        }

        [Fact]
        public void OpeningOnADevicePlaysOnceOnTheFirstMainView()
        {
            // Runs as LinuxPlayer. Screens come at 0 s, at 1 s and 2.2 s after Devices, at 7.2 s
            // right after touching Eye, and at 8.2 s and 11.2 s. A second device list then
            // replaces the buttons with a single Type 2 device.
            var output = PlayerRun.Run("screen\n" + Devices + "wait 1\nscreen\nwait 1.2\nscreen\nwait 5\ntouch Eye\nscreen\nwait 1\nscreen\nwait 3\nscreen\n"
                + "{\"TypeId\":200,\"Message\":{\"Smarts\":[{\"Id\":\"c3\",\"Type\":2,\"Name\":\"Brush\"}]}}\nscreen\n", "--platform", "LinuxPlayer");
            var s = PlayerRun.Screens(output);
            Assert.Null(PlayerRun.Line(s[0], "AppView(Clone)"));
            Assert.Null(PlayerRun.Line(s[1], "NewWukong(Clone)"));
            Assert.Equal("NewWukong(Clone) Animator StartUp", PlayerRun.Line(s[2], "NewWukong(Clone)"));
            // The StartUp audio plays exactly once, and touching Eye during start-up sends no
            // PlayIteractVoice.
            Assert.Single(output.Split('\n'), l => l.StartsWith("play audio:StartUp"));
            Assert.DoesNotContain("PlayIteractVoice", output);
            Assert.Null(PlayerRun.Line(s[3], "AppView(Clone)"));
            // At 8.2 s the room is still fading in (it has an a= value) and Shadow is absent. By
            // 11.2 s both are in their final state.
            Assert.StartsWith("Room Renderer Default-Material a=", PlayerRun.Line(s[4], "Room"));
            Assert.Equal(2, s[4].Count(l => l.Trim().StartsWith("SmartHomeButton(Clone)")));
            Assert.Null(PlayerRun.Line(s[4], "Shadow"));
            Assert.NotNull(PlayerRun.Line(s[5], "Shadow"));
            Assert.Equal("Room Renderer Default-Material", PlayerRun.Line(s[5], "Room"));
            Assert.Equal("SmartHomeButton(Clone) Image toothbrush", PlayerRun.Line(s[6], "SmartHomeButton(Clone)"));
        }

        [Fact]
        public void WithoutSmartUiTheRowWidensAndTheGridStays()
        {
            // --no-smart-ui changes the row layout and drops Button_Add; opening the treasure no
            // longer moves the grid from -663.
            var screen = PlayerRun.LastScreen(PlayerRun.Run(Devices + "click Button_Treasure\nwait 0.5\nscreen\n", "--no-smart-ui"));
            Assert.Equal("HomeHorizontal spacing=130 pos=(-70, 0, 0)", PlayerRun.Line(screen, "HomeHorizontal"));
            Assert.Null(PlayerRun.Line(screen, "Button_Add"));
            Assert.Equal("SmartHomeGrid pos=(0, -663, 0)", PlayerRun.Line(screen, "SmartHomeGrid"));
        }

        [Fact]
        public void TestGuiPanelInjectsCommands()
        {
            // --test-gui draws 31 GUI buttons. "Test Toast" shows a fixed question and answer, and
            // "Start Brush" injects a ToothBrushState message with state 2 as though it came from
            // the platform.
            var output = PlayerRun.Run("screen\nclick Test Toast\nwait 1.2\nscreen\nclick Start Brush\n", "--test-gui");
            var s = PlayerRun.Screens(output);
            Assert.Equal(31, s[0].Count(l => l.StartsWith("GUI Button \"")));
            Assert.Equal("Text_Question Text \"jintian\"", PlayerRun.Line(s[1], "Text_Question"));
            Assert.Equal("Text_Answer Text \"xiayu\"", PlayerRun.Line(s[1], "Text_Answer"));
            Assert.Contains("Platform call Unity commond type:ToothBrushState,message:{\"state\":2}", output);
        }
    }

    /// <summary>
    /// Classes in the "Engine" collection run one at a time, because they share one in-process
    /// engine and its global state.
    /// </summary>
    [Collection("Engine")]
    public class HomeScreenEngineTests
    {
        [Fact]
        public void ToastCountsPagesAndFadesTheQuestionInOnTheFirstOnly()
        {
            // Child 4 of the AppView prefab is taken as the toast root, so reordering the prefab's
            // children breaks this test.
            var go = Object.Instantiate(Resources.Load<GameObject>("Prefab/UI/App/AppView"));
            var toast = new ToastView();
            toast.Load(go.transform.GetChild(4).gameObject);
            // With AnswerSubLength 1 there is a single page, so the page counter text is expected
            // to be disabled.
            var data = new ToastPlatformData("q", "a") { AnswerSubLength = 1, CurrentAnswerSubIndex = 0 };
            // UpdateToast is non-public and is found by name. If it is renamed, GetMethod returns
            // null and Invoke throws.
            typeof(ToastView).GetMethod("UpdateToast", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(toast, new object[] { data });
            // Half a second into the fade-in, the question's alpha must still be below 1.
            EngineHost.RunFor(0.5f);
            // The prefab instance is destroyed before the assertions, so a failed assertion does
            // not leave it in the shared engine.
            Object.DestroyImmediate(go);
            Assert.False(toast.TextAnswerSub.enabled);
            Assert.True(toast.TextQuestion.color.a < 1f);
        }
    }
}
