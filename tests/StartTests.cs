/*
 * Runs the Player with no device list, then with one, and checks the start-up log, the landscape
 * main screen and the device buttons.
 */
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheMainViewAndTheIdleCharacter()
        {
            // The only input is a screen dump, so this shows the state right after start-up:
            // ShowLogin sent, no errors, Treasure off, character Idle.
            var output = PlayerRun.Run("screen\n");
            Assert.Contains("excute start up command.", output);
            Assert.Contains("Unity call Platform commandType:ShowLogin,args:null", output);
            Assert.DoesNotContain("Error:", output);
            var screen = PlayerRun.LastScreen(output);
            Assert.Equal("screen LandscapeLeft", screen[0]);
            Assert.Equal("Button_Treasure Toggle off Image none", PlayerRun.Line(screen, "Button_Treasure"));
            Assert.Equal("NewWukong(Clone) Animator Idle", PlayerRun.Line(screen, "NewWukong(Clone)"));
        }

        [Fact]
        public void UpdateMainViewListsTheDevices()
        {
            // The lines are joined with \n so Contains can match a device button together with its
            // indented Text child; Type 1 shows crystal and Type 2 shows toothbrush.
            var screen = string.Join("\n", PlayerRun.LastScreen(PlayerRun.Run("{\"TypeId\":200,\"Message\":{\"Smarts\":[{\"Id\":\"a1\",\"Type\":1,\"Name\":\"水晶\"},{\"Id\":\"t1\",\"Type\":2,\"Name\":\"牙刷\"}]}}\nscreen\n")));
            Assert.Contains("SmartHomeButton(Clone) Image crystal\n          Text Text \"水晶\"", screen);
            Assert.Contains("SmartHomeButton(Clone) Image toothbrush\n          Text Text \"牙刷\"", screen);
        }
    }
}
