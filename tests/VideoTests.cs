/*
 * Drives the player through PlayerRun with scripted input. Each test builds a PlayVideo command
 * that points at a temporary file, adds console commands such as wait, screen and click, and then
 * checks lines of the last screen dump. AssertPlaying describes how the screen looks while a video
 * is shown. The theory also checks the opposite look, after the video ends, is stopped or cannot
 * be opened.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class VideoTests
    {
        /// <summary>
        /// A PlayVideo command for a placeholder video of that many seconds (null: a file that doesn't exist).
        /// </summary>
        private static string PlayVideo(string seconds)
        {
            // A fresh GUID in the name keeps tests from sharing a file. When seconds is null
            // nothing is written, so the url names a file that is missing.
            var path = Path.Combine(Path.GetTempPath(), "video-" + Guid.NewGuid().ToString("N") + ".txt");
            if (seconds != null)
            {
                File.WriteAllText(path, seconds);
            }
            // The path is spliced unescaped into the JSON, and the trailing newline ends the
            // command line for the runner.
            return "{\"TypeId\":204,\"Message\":{\"url\":\"" + path + "\"}}\n";
        }

        /// <summary>
        /// While a video plays, the scene camera is off, the video camera is on, and the media view
        /// replaces the app view; the player line must start with the given state.
        /// </summary>
        private static void AssertPlaying(string[] screen, string player)
        {
            Assert.StartsWith("VideoPlayer MediaPlayerCtrl " + player, PlayerRun.Line(screen, "VideoPlayer"));
            Assert.Equal("SceneCamera Camera off", PlayerRun.Line(screen, "SceneCamera"));
            Assert.Equal("Video Camera on", PlayerRun.Line(screen, "Video"));
            Assert.Equal("PlayMediaView(Clone)", PlayerRun.Line(screen, "PlayMediaView(Clone)"));
            Assert.Null(PlayerRun.Line(screen, "AppView(Clone)"));
        }

        [Fact]
        public void PlayVideoLoadsThenShowsTheVideo()
        {
            var output = PlayerRun.Run(PlayVideo("2") + "screen\nwait 0.5\nscreen\n");
            // Cutting the output at the last "screen " drops the final dump, so LastScreen returns
            // the dump taken right after the command, while it is still loading.
            var loading = output.Substring(0, output.LastIndexOf("screen ", StringComparison.Ordinal));
            var first = PlayerRun.LastScreen(loading);
            Assert.Equal("Video Camera on", PlayerRun.Line(first, "Video"));
            Assert.Equal("SceneCamera Camera on", PlayerRun.Line(first, "SceneCamera"));
            Assert.Equal("Loading", PlayerRun.Line(first, "Loading"));
            Assert.Null(PlayerRun.Line(first, "PlayMediaView(Clone)"));
            AssertPlaying(PlayerRun.LastScreen(output), "Playing");
        }

        [Theory]
        [InlineData("2", "{\"TypeId\":205,\"Message\":{\"state\":0}}", "Paused")]
        [InlineData("2", "{\"TypeId\":205,\"Message\":{\"state\":0}}\n{\"TypeId\":205,\"Message\":{\"state\":1}}", "Playing")]
        [InlineData("5", "{\"TypeId\":205,\"Message\":{\"state\":2}}", null)]
        [InlineData("1", "wait 1", null)]
        [InlineData(null, "", null)]
        public void PlayVideoStateControlsThePlayerAndAnEndRestoresTheScene(string seconds, string action, string player)
        {
            // The 0.6 second wait lets loading finish before the action. Cases with a null player
            // expect the scene to be restored: by state 2, by a one-second clip running out during
            // "wait 1", or by a missing file.
            var screen = PlayerRun.LastScreen(PlayerRun.Run(PlayVideo(seconds) + "wait 0.6\n" + action + "\nscreen\n"));
            if (player != null)
            {
                AssertPlaying(screen, player);
                return;
            }
            Assert.Equal("VideoPlayer MediaPlayerCtrl NotReady", PlayerRun.Line(screen, "VideoPlayer"));
            Assert.Equal("SceneCamera Camera on", PlayerRun.Line(screen, "SceneCamera"));
            Assert.Equal("Video Camera off", PlayerRun.Line(screen, "Video"));
            Assert.Null(PlayerRun.Line(screen, "PlayMediaView(Clone)"));
            Assert.NotNull(PlayerRun.Line(screen, "AppView(Clone)"));
        }

        [Fact]
        public void ButtonVoiceStartsVoiceInput()
        {
            var output = PlayerRun.Run(PlayVideo("5") + "wait 0.6\nclick Button_Voice\n");
            // Voice input is expected to show on stdout as a platform call with no arguments.
            Assert.Contains("Unity call Platform commandType:StartVoiceInput,args:null", output);
        }

        [Fact]
        public void ASecondPlayVideoPlaysTheNewUrl()
        {
            // The first clip lasts five seconds, so the second command arrives while it is still
            // playing.
            var screen = PlayerRun.LastScreen(PlayerRun.Run(PlayVideo("5") + "wait 1\n" + PlayVideo("2") + "wait 0.6\nscreen\n"));
            AssertPlaying(screen, "Playing");
            // The player line must end with /2, the content written for the second clip, not the
            // first clip's 5.
            Assert.EndsWith("/2", PlayerRun.Line(screen, "VideoPlayer"));
        }
    }
}
