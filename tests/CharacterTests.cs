/*
 * Drives the player with scripts of JSON messages, waits and screen commands, and reads the
 * character's action and its effects' parents back from the screen dumps. Screens runs a script,
 * fails on any error line and splits the dumps. Actor and Holder reduce each dump to one value, so
 * each assertion is an ordered list with one entry per screen. The timings come only from the sums
 * of the script's waits.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    public class CharacterTests
    {
        /// <summary>
        /// Lets half a second of simulated time pass and then dumps the screen.
        /// </summary>
        private const string Look = "wait 0.5\nscreen\n";

        // Runs the commands (no error allowed) and splits the output at each screen dump.
        internal static string[][] Screens(string commands, out string output, params string[] options)
        {
            output = PlayerRun.Run(commands, options);
            Assert.DoesNotContain("Error:", output);
            return PlayerRun.Screens(output);
        }

        private static IEnumerable<string> Actor(string commands)
        {
            return Actor(Screens(commands, out _));
        }

        private static IEnumerable<string> Actor(string[][] screens)
        {
            // Cuts the first 26 characters of the NewWukong(Clone) line so only the action name is
            // compared. Every Actor assertion depends on that prefix keeping its width.
            return screens.Select(s => PlayerRun.Line(s, "NewWukong(Clone)").Substring(26));
        }

        // For each screen, the effect's parent object, or null.
        private static IEnumerable<string> Holder(string[][] screens, string effect)
        {
            return screens.Select(s =>
            {
                var i = System.Array.FindIndex(s, l => l.EndsWith(" Effects/Prefabs/" + effect));
                // The parent is the nearest earlier line indented less than the effect line's
                // first 'E', where l.IndexOf(l.Trim()) gives a line's indentation. For example, an
                // effect at indent 6 under "    Bip001 Head pos=..." yields "Bip001 Head". Last
                // throws if no earlier line qualifies.
                return i < 0 ? null : s.Take(i).Last(l => l.IndexOf(l.Trim()) < s[i].IndexOf('E')).Trim().Split(" pos=")[0];
            });
        }

        private static string Command(int type, int state, string more = "")
        {
            // Extra fields must start with a comma. For example, Command(12, 1,
            // ",\"animation\":1") gives {"TypeId":12,"Message":{"state":1,"animation":1}}.
            return "{\"TypeId\":" + type + ",\"Message\":{\"state\":" + state + more + "}}\n";
        }

        [Theory]
        [InlineData(12, "Listen")]
        [InlineData(202, "JingDouYun")]
        public void VoiceStatePlaysItsActionAndIdleInAnimationModeOnly(int type, string action)
        {
            // State 1 shows the action and state 0 returns to Idle. A state 1 that carries
            // "animation":1 is expected to leave the actor Idle.
            Assert.Equal(new[] { action, "Idle", "Idle" }, Actor(Command(type, 1) + Look + Command(type, 0) + Look + Command(type, 1, ",\"animation\":1") + Look));
        }

        [Fact]
        public void VoiceIteractPlaysTheStatesAction()
        {
            // The extra 4.5 s after each look lets the previous action end before the next state
            // is sent. State 6 is expected to show Idle.
            Assert.Equal(new[] { "JinGuZhou", "HuoYanJingJin", "JingDouYun", "FanJingDou", "ShuaJingGuBang", "ChuiHaoMao", "Idle" },
                Actor(string.Concat(Enumerable.Range(0, 7).Select(s => Command(203, s) + Look + "wait 4.5\n"))));
        }

        [Fact]
        public void JingGuBangZoomPlaysStickBigThenStickSmall()
        {
            Assert.Equal(new[] { "StickBig", "Idle", "StickSmall" }, Actor(Command(201, 1) + Look + "wait 5\nscreen\n" + Command(201, 0) + Look));
        }

        [Fact]
        public void OnlyPriorityOneActionsStartBeforeIdle()
        {
            // The screens fall at 1 s, 1.5 s and 5 s. The 203 request sent right after Listen is
            // expected to appear only at the last screen, after StickBig.
            Assert.Equal(new[] { "Listen", "StickBig", "JinGuZhou" }, Actor(Command(12, 1) + Command(203, 0) + "wait 1\nscreen\n" + Command(201, 1) + Look + "wait 3.5\nscreen\n"));
        }

        [Fact]
        public void SwitchNativeResetsToIdle()
        {
            Assert.Equal(new[] { "FanJingDou", "Idle" }, Actor(Command(203, 3) + Look + "click Button_Help\nwait 0.1\nscreen\n"));
        }

        [Fact]
        public void TouchPlaysThePartsActionHidesTheToastAndSendsItsVoice()
        {
            var parts = new[] { "Eye", "Ear", "Cap", "Mouth", "LowerBody", "Body", "Room" };
            // The 206 question is sent first so that the touches have a toast to hide.
            var screens = Screens("{\"TypeId\":206,\"Message\":{\"Question\":\"q\"}}\nwait 1.5\n" + string.Concat(parts.Select(p => "touch " + p + "\nwait 0.2\nscreen\n")), out var output);
            Assert.Equal(new[] { "Eye", "Ear", "Cap", "Standup", "Bottom", "Body", "Body" }, Actor(screens));
            // Seven touches are made, but exactly six voice lines are expected, with states 1 to 6
            // in order.
            Assert.Equal(Enumerable.Range(1, 6).Select(i => "Unity call Platform commandType:PlayIteractVoice,args:{\"state\":" + i + "}"),
                output.Split('\n').Where(l => l.Contains("PlayIteractVoice")));
            // Per Graphic.Describe, " a=0" means the question image ends fully transparent, and
            // "none" means it has no sprite.
            Assert.Equal("Image_Question Image none a=0", PlayerRun.Line(screens.Last(), "Image_Question"));
        }

        [Fact]
        public void EffectsWaitTheirDelayAndLiveTheirLifeTime()
        {
            // JinGuZhou: 0.5 s delay, 1.5 s life; HuoYanJingJin: the animation's 3 s.
            var screens = Screens(Command(203, 0) + "wait 0.4\nscreen\nwait 0.5\nscreen\nwait 1.5\nscreen\nwait 2\n" + Command(203, 1) + "wait 2.8\nscreen\nwait 0.5\nscreen\n", out _);
            // The screens fall at 0.4 s (before the delay), 0.9 s (attached) and 2.4 s (past 0.5 +
            // 1.5 s), then twice more after the 203 state 1.
            Assert.Equal(new[] { null, "Bip001 Head", "ObjectPool", "ObjectPool", "ObjectPool" }, Holder(screens, "Eff_JinGuZhou"));
            // The first three screens come before the HuoYanJingJin command. The next two are 2.8
            // s and 3.3 s after it, on either side of its 3 s.
            Assert.Equal(new[] { "Bip001 Head", "ObjectPool" }, Holder(screens, "Eff_HuoYanJingJin").Skip(3));
        }

        [Fact]
        public void DurationEffectStaysUntilTheNextEffectsAndPooledEffectsAreReused()
        {
            var screens = Screens(Command(202, 1) + "wait 6\nscreen\n" + Command(201, 1) + "wait 5\nscreen\n" + Command(201, 1) + Look, out _);
            // Screens are taken 6 s after JingDouYun, 5 s after the first JinGuBang, and 0.5 s
            // after the second.
            Assert.Equal(new[] { "Bip001 Footsteps", "ObjectPool", "ObjectPool" }, Holder(screens, "Eff_JingDouYun"));
            Assert.Equal(new[] { null, "ObjectPool", "Bip001 R Hand" }, Holder(screens, "Eff_JinGuBang"));
            // Exactly one JinGuBang object is expected in the last dump, so the second command
            // must not add a second instance.
            Assert.Single(screens.Last(), l => l.Trim() == "Effects/Prefabs/Eff_JinGuBang");
        }
    }
}
