/*
 * Exercises the toothbrush scene. Open sends TypeId 213 for device t1 (Type 2) and waits a second.
 * After that, TypeId 209, 210, 211 and 212 messages drive connection state, brushing state, time
 * and prizes, and the screen dumps are checked through PlayerRun and the local Tooth and Count
 * helpers. The last two tests build ToothBrushAnimTable and ToothBrushAnimData directly, without a
 * Player process.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Scripts.GameLogic.Scene.ToothBrush;
using Assets.Scripts.Table;
using MagicFramework.Manager.LogicLayer.Role.Actor;
using Xunit;

namespace Tests
{
    public class ToothBrushTests
    {
        private const string Open = "{\"TypeId\":213,\"Message\":{\"SmartId\":\"t1\",\"SmartType\":2}}\nwait 1\n";

        /// <summary>
        /// The lines of tooth n and what lies below it.
        /// </summary>
        private static string Tooth(string[] screen, int n)
        {
            // Starts at the line with two spaces, n and a space, then takes the following lines
            // indented four spaces, which are its children. The trailing space keeps n=1 from
            // matching "  11 ". If no line matches, the result is empty.
            return string.Join("\n", screen.SkipWhile(l => !l.StartsWith("  " + n + " ")).TakeWhile((l, i) => i == 0 || l.StartsWith("    ")));
        }

        private static int Count(string output, string text)
        {
            // Regex.Escape makes braces and quotes count literally; matches are counted without
            // overlap.
            return Regex.Matches(output, Regex.Escape(text)).Count;
        }

        [Fact]
        public void TappingAToothbrushOpensItsScene()
        {
            // Opening w1 (Type 1) with 213 only sends ShowSmartHomeControlView and leaves the main
            // scene. Clicking the t1 button opens the portrait toothbrush scene.
            var output = PlayerRun.Run("wait 10\n{\"TypeId\":200,\"Message\":{\"Smarts\":[{\"Id\":\"t1\",\"Type\":2,\"Name\":\"T\"}]}}\n"
                + "{\"TypeId\":213,\"Message\":{\"SmartId\":\"w1\",\"SmartType\":1}}\nscreen\nclick SmartHomeButton(Clone)\nwait 1\nscreen\n");
            var screens = PlayerRun.Screens(output);
            Assert.Contains("commandType:ShowSmartHomeControlView,args:{\"SmartId\":\"w1\",\"SmartType\":1}", output);
            Assert.Null(PlayerRun.Line(screens[0], "ToothBrushScene(Clone)"));
            Assert.Contains("commandType:ShowSmartHomeControlView,args:{\"SmartId\":\"t1\",\"SmartType\":2}", output);
            var screen = screens[1];
            Assert.Equal("screen Portrait", screen[0]);
            Assert.Null(PlayerRun.Line(screen, "AppView(Clone)"));
            Assert.Equal("Button_Play Image bluetooth Button", PlayerRun.Line(screen, "Button_Play"));
            Assert.NotNull(PlayerRun.Line(screen, "BleConnFailure"));
            Assert.Equal("NewWukong(Clone) Animator Idle", PlayerRun.Line(screen, "NewWukong(Clone)"));
            Assert.Equal("11 Renderer Default-Material pos=(-3, 1, 0)", PlayerRun.Line(screen, "11"));
        }

        [Fact]
        public void BleStateShowsTheIconAndScansOnlyWhenDisconnected()
        {
            // State 0 shows the disconnected icon, and Button_Play then scans. State 1 animates
            // bluetooth1 and hides BleConnFailure, and state 2 shows suspended_clk. Clicks in
            // states 1 and 2 must not scan again.
            var output = PlayerRun.Run(Open + "{\"TypeId\":209,\"Message\":{\"state\":0}}\nscreen\nclick Button_Play\n"
                + "{\"TypeId\":209,\"Message\":{\"state\":1}}\nwait 0.5\nscreen\nwait 0.5\nscreen\nclick Button_Play\n"
                + "{\"TypeId\":209,\"Message\":{\"state\":2}}\nscreen\nclick Button_Play\n");
            var screens = PlayerRun.Screens(output);
            Assert.Equal(1, Count(output, "Call Platfrom Times"));
            Assert.Equal(1, Count(output, "commandType:ScanToothBrushDevice"));
            // The scan must come from the click in state 0, before the state 1 message is logged.
            Assert.True(output.IndexOf("ScanToothBrushDevice") < output.IndexOf("{\"state\":1}"));
            Assert.Equal("Button_Play Image bluetooth Button", PlayerRun.Line(screens[0], "Button_Play"));
            Assert.NotNull(PlayerRun.Line(screens[0], "BleConnFailure"));
            Assert.StartsWith("Button_Play Image bluetooth1 a=", PlayerRun.Line(screens[1], "Button_Play"));
            Assert.NotEqual(PlayerRun.Line(screens[1], "Button_Play"), PlayerRun.Line(screens[2], "Button_Play"));
            Assert.Null(PlayerRun.Line(screens[1], "BleConnFailure"));
            Assert.Equal("Button_Play Image suspended_clk Button", PlayerRun.Line(screens[3], "Button_Play"));
        }

        [Fact]
        public void BrushingSessionPausesResumesStopsAndRunsToItsEnd()
        {
            const string state = "{{\"TypeId\":210,\"Message\":{{\"state\":{0}}}}}\n";
            // Timeline: start (s[0] at 0.1 s, s[1] at 4.6 s), pause (s[2]), resume (s[3] 2.5 s
            // later), stop (s[4] at 1 s, s[5] at 2 s), then restart and run for 130 s (s[6]),
            // which is past the 02:00 maximum shown by the slider.
            var output = PlayerRun.Run(Open + "{\"TypeId\":212,\"Message\":{\"RetState\":202}}\n" + string.Format(state, 2) + "wait 0.1\nscreen\nwait 4.5\nscreen\n"
                + string.Format(state, 1) + "screen\nwait 2\n" + string.Format(state, 2) + "wait 2.5\nscreen\n"
                + string.Format(state, 0) + "wait 1\nscreen\nwait 1\nscreen\nwait 4\n" + string.Format(state, 2) + "wait 130\nscreen\n");
            var s = PlayerRun.Screens(output);
            Assert.Null(PlayerRun.Line(s[0], "Prize"));
            Assert.Equal("Button_Play Image play_clk Button", PlayerRun.Line(s[0], "Button_Play"));
            Assert.Equal("NewWukong(Clone) Animator BrushStart", PlayerRun.Line(s[0], "NewWukong(Clone)"));
            Assert.Equal(ToothBrushScene.MaxToothCount, s[0].Count(l => l.Contains(" Renderer ToothCry ")));
            Assert.Equal("NewWukong(Clone) Animator InsideBrush pos=(1, -1, 1)", PlayerRun.Line(s[1], "NewWukong(Clone)"));
            // Tooth 0 has one effect child while brushing; any of the three effect names passes.
            Assert.Matches(@"\n    Effects/Prefabs/ToothBrush/Eff_(Bohe|Molihua|Xiaohua) pos=", Tooth(s[1], 0));
            Assert.DoesNotContain("Effects/", Tooth(s[2], 0));
            Assert.Equal("0 Renderer ToothSmile pos=(1, -1, 0)", PlayerRun.Line(s[2], "0"));
            Assert.Equal("Button_Play Image suspended_clk Button", PlayerRun.Line(s[2], "Button_Play"));
            Assert.Equal("NewWukong(Clone) Animator OutsideBrush pos=(1, -1, -1)", PlayerRun.Line(s[3], "NewWukong(Clone)"));
            Assert.StartsWith("NewWukong(Clone) Animator BrushWait pos=", PlayerRun.Line(s[4], "NewWukong(Clone)"));
            Assert.Equal("NewWukong(Clone) Animator BrushEnd", PlayerRun.Line(s[5], "NewWukong(Clone)"));
            Assert.Equal(ToothBrushScene.MaxToothCount, s[6].Count(l => l.Contains(" Renderer ToothSmile ")));
            Assert.Equal("NewWukong(Clone) Animator Idle", PlayerRun.Line(s[6], "NewWukong(Clone)"));
            // Two returns to Idle are expected, one after the stop and one after the full run.
            Assert.Equal(2, Count(output, "state {ToothBrush} -----> state {Idle}"));
            Assert.DoesNotContain("Error:", output);
        }

        [Fact]
        public void BrushingTimeShowsOnTheSlider()
        {
            // 75 s is shown as 01:15, and the slider shows 75 / 120 = 0.625, printed as 0.63.
            var screen = PlayerRun.LastScreen(PlayerRun.Run(Open + "{\"TypeId\":211,\"Message\":{\"state\":75}}\nscreen\n"));
            Assert.Equal("Text_Time Text \"01:15\"", PlayerRun.Line(screen, "Text_Time"));
            Assert.Equal("Text_MaxTime Text \"02:00\"", PlayerRun.Line(screen, "Text_MaxTime"));
            Assert.Equal("Slider Slider 0.63", PlayerRun.Line(screen, "Slider"));
        }

        [Fact]
        public void PrizesShowTheirPanelAndAreSentOnce()
        {
            // Doubled braces escape string.Format. Each message carries RetState, BrushTime and
            // one prize worth 4.
            const string prize = "{{\"TypeId\":212,\"Message\":{{\"RetState\":{0},\"BrushTime\":{1},\"Prizes\":[{{\"prizeNumber\":4}}]}}}}\n";
            // RetState 200 with BrushTime 1 shows the claim panel, and the claim is clicked. 201
            // and 202 are sent with BrushTime 0 and 1. The second 200 is closed without claiming,
            // and 500 leaves no Prize panel, so exactly one GetToothBrushPrize is expected.
            var output = PlayerRun.Run(Open + string.Format(prize, 200, 1) + "screen\nclick Button_GetPrize\n" + string.Format(prize, 201, 0) + "screen\n"
                + string.Format(prize, 202, 1) + "screen\n" + string.Format(prize, 200, 0) + "click Button_Close\n" + string.Format(prize, 500, 0) + "screen\n");
            var s = PlayerRun.Screens(output);
            Assert.Equal(1, Count(output, "commandType:GetToothBrushPrize,args:"));
            // The claim echoes the prize list with prizeType null, along with RetState 200 and
            // BrushTime 1.
            Assert.Contains("\"prizeNumber\":4,\"prizeType\":null}],\"RetState\":200,\"BrushTime\":1}", output);
            Assert.Equal("Text_BrushTime Text \"今天晚上\"", PlayerRun.Line(s[0], "Text_BrushTime"));
            Assert.Equal("Text_PrizeCount Text \"奖励4颗蟠桃\"", PlayerRun.Line(s[0], "Text_PrizeCount"));
            // With four prizes, Peach3 has an image and Peach4 is a bare line; the test checks
            // both forms.
            Assert.Equal("Peach3 Image none", PlayerRun.Line(s[0], "Peach3"));
            Assert.Equal("Peach4", PlayerRun.Line(s[0], "Peach4"));
            Assert.Null(PlayerRun.Line(s[1], "GetPrize"));
            Assert.Equal("Text_BrushTime Text \"今天早晨\"", PlayerRun.Line(s[1], "Text_BrushTime"));
            Assert.Equal("Text_MoringBrush Text \"\"", PlayerRun.Line(s[1], "Text_MoringBrush"));
            Assert.Equal("Text_NightBrush", PlayerRun.Line(s[1], "Text_NightBrush"));
            Assert.Null(PlayerRun.Line(s[2], "AlreadyGetPrize"));
            Assert.Equal("Text_NotGetMoringBrush", PlayerRun.Line(s[2], "Text_NotGetMoringBrush"));
            Assert.Equal("Text_NotGetNightBrush Text \"\"", PlayerRun.Line(s[2], "Text_NotGetNightBrush"));
            Assert.Null(PlayerRun.Line(s[3], "Prize"));
        }

        [Fact]
        public void PlatformPageButtonsOpenTheirPages()
        {
            var output = PlayerRun.Run(Open + "click Button_Calendar\nclick Button_Price\nclick Button_Setting\n");
            // The three buttons must send OpenPlatformView states 1, 2 and 0, in click order and
            // on consecutive lines. Removing \r lets the multi-line expectation match.
            Assert.Contains("OpenPlatformView,args:{\"state\":1}\nUnity call Platform commandType:OpenPlatformView,args:{\"state\":2}\n"
                + "Unity call Platform commandType:OpenPlatformView,args:{\"state\":0}", output.Replace("\r", ""));
        }

        [Fact]
        public void HomeGoesBackToTheMainScene()
        {
            // The 10 s wait lets start-up finish before the scene opens. Button_Home quits t1 and
            // restores the landscape main scene with an Idle character.
            var output = PlayerRun.Run("wait 10\n" + Open + "{\"TypeId\":201,\"Message\":{\"state\":1}}\nwait 1\nclick Button_Home\nwait 1\nscreen\n");
            var screen = PlayerRun.LastScreen(output);
            Assert.Contains("commandType:QuitSmartHomeControl,args:{\"SmartId\":\"t1\",\"SmartType\":2}", output);
            Assert.Equal("screen LandscapeLeft", screen[0]);
            Assert.NotNull(PlayerRun.Line(screen, "AppView(Clone)"));
            Assert.Null(PlayerRun.Line(screen, "ToothBrushView(Clone)"));
            Assert.Null(PlayerRun.Line(screen, "ToothBrushScene(Clone)"));
            Assert.Equal("NewWukong(Clone) Animator Idle", PlayerRun.Line(screen, "NewWukong(Clone)"));
        }

        [Fact]
        public void AnimTableKeepsOnlyWholeEntries()
        {
            // Only entries with three |-separated fields (ToothIndex|BrushTime|BrushType) are
            // kept; "0", "" and "4|2" are dropped. BrushTime may be fractional, as in 2.5.
            var table = new ToothBrushAnimTable(0, new[] { "0", "3|2.5|1", "", "4|2", "11|4|2" });
            Assert.Equal(new[] { "3 2.5 1", "11 4 2" }, table.AnimDatas.Select(d => d.ToothIndex + " " + d.BrushTime + " " + d.BrushType));
        }

        /// <summary>
        /// BrushType 0, 1 and 2 give InsideBrush, OutsideBrush and OcclusalBrush, while 3 gives
        /// ActionDef.Max. Teeth 0, 4, 7 and 11 give the IsLeft/IsUp pairs listed in each row.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 0, 0, ActionDef.InsideBrush)]
        [InlineData(4, 1, 1, 0, ActionDef.OutsideBrush)]
        [InlineData(7, 2, 0, 1, ActionDef.OcclusalBrush)]
        [InlineData(11, 3, 1, 1, ActionDef.Max)]
        public void AnimDataGivesSideRowAndAction(int tooth, int type, int isLeft, int isUp, ActionDef action)
        {
            var data = new ToothBrushAnimData { ToothIndex = tooth, BrushType = type };
            Assert.Equal(new[] { isLeft, isUp }, new[] { data.IsLeft, data.IsUp });
            Assert.Equal(action, data.GetBrushAction());
        }
    }
}
