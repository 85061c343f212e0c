/*
 * Sends contact requests (TypeId 207) to the player and checks the dialog that each mode shows,
 * the Contact commands sent back to the platform, and when the dialog goes away. Comfirm builds
 * the request from the raw phoneInfos array that Info entries make. Contact builds the exact
 * output line that an answer produces. The tests read single lines of the last dump with
 * PlayerRun.Line and treat a null line as an object that is not shown.
 */
using Xunit;

namespace Tests
{
    public class ContactTests
    {
        private static string Comfirm(int type, string content, string phoneInfos)
        {
            // Content and phoneInfos are spliced in unescaped, so test values must not contain
            // quotes or backslashes. An empty phoneInfos gives an empty array.
            return "{\"TypeId\":207,\"Message\":{\"type\":" + type + ",\"content\":\"" + content + "\",\"phoneInfos\":[" + phoneInfos + "]}}\n";
        }

        private static string Info(string name, string number)
        {
            return "{\"name\":\"" + name + "\",\"number\":\"" + number + "\"}";
        }

        private static string Contact(string args)
        {
            return "Unity call Platform commandType:Contact,args:" + args;
        }

        [Theory]
        [InlineData(2, "明天下午三点开会请准时", "188-8888-8888", "Text_Number Text \"18888888888\"", "Text_Message Text \"明天下午三点开会...\"", "6_mg")]
        [InlineData(1, "", "188-8888-8888-12", "Text_Number Text \"18888888888...\"", "Text_Message", "5_tp")]
        public void NumberModeShowsTheNumberAndTheMessage(int type, string content, string number, string numberLine, string messageLine, string icon)
        {
            // The contact has an empty name, so the dialog is expected in number mode.
            var screen = PlayerRun.LastScreen(PlayerRun.Run(Comfirm(type, content, Info("", number)) + "screen\n"));
            // Dashes are dropped, and a number longer than eleven digits is cut to eleven plus
            // "...". For example, "188-8888-8888-12" has 13 digits and shows "18888888888...".
            Assert.Equal(numberLine, PlayerRun.Line(screen, "Text_Number"));
            // Eleven characters of content show as the first eight plus "...". A bare
            // "Text_Message" means its Text describes nothing, which per Graphic.Describe happens
            // when the Text is disabled.
            Assert.Equal(messageLine, PlayerRun.Line(screen, "Text_Message"));
            Assert.Equal("Icon_Type Image " + icon, PlayerRun.Line(screen, "Icon_Type"));
            Assert.Null(PlayerRun.Line(screen, "ContactsMode"));
        }

        [Theory]
        [InlineData(1, "hi", "Text_Second Text \"18888888888\"")]
        [InlineData(2, "", "Text_Second Text \"【内容为空】\"")]
        public void SingleContactShowsTheNameAndTheNumberOrContent(int type, string content, string secondLine)
        {
            var screen = PlayerRun.LastScreen(PlayerRun.Run(Comfirm(type, content, Info("张三", "188-8888-8888")) + "screen\n"));
            Assert.Equal("Text_Name Text \"张三\"", PlayerRun.Line(screen, "Text_Name"));
            // Type 1 shows the number without dashes. Type 2 with empty content shows the
            // placeholder text.
            Assert.Equal(secondLine, PlayerRun.Line(screen, "Text_Second"));
            Assert.Null(PlayerRun.Line(screen, "NumberMode"));
            Assert.Null(PlayerRun.Line(screen, "MultipleContacts"));
        }

        [Fact]
        public void SeveralContactsListNamesAndNumbersAndATapSendsThatEntry()
        {
            var infos = Info("A", "111") + "," + Info("A", "222") + "," + Info("B", "333");
            // "#3" clicks the third object of that name. Per the expected rows, that third object
            // is the "   222" entry, after the "A" header and "   111".
            var output = PlayerRun.Run(Comfirm(1, "hi", infos) + "screen\nclick MultiplePhoneView(Clone) #3\nscreen\n");
            // Removes every twelve-space run so that the nested rows can be matched with short
            // indents.
            var rows = output.Replace("            ", "");
            // Entries that share a name sit under a single header row. Each number is a button
            // with a circled index, and the indexes count numbers, not rows.
            Assert.Contains("MultiplePhoneView(Clone) Text \"A\"\n  Text_Index\n"
                + "MultiplePhoneView(Clone) Text \"   111\" Button\n  Text_Index Text \"①\"\n"
                + "MultiplePhoneView(Clone) Text \"   222\" Button\n  Text_Index Text \"②\"\n"
                + "MultiplePhoneView(Clone) Text \"B\"\n  Text_Index\n"
                + "MultiplePhoneView(Clone) Text \"   333\" Button\n  Text_Index Text \"③\"\n", rows);
            // Several contacts leave no confirm button, so a tap on a row is the only way to
            // answer.
            Assert.DoesNotContain("Button_Comfirm", output);
            Assert.Contains(Contact("{\"type\":1,\"phoneInfo\":{\"name\":\"A\",\"number\":\"222\"},\"content\":\"hi\"}"), output);
            Assert.Null(PlayerRun.Line(PlayerRun.LastScreen(output), "PhoneView(Clone)"));
        }

        [Theory]
        [InlineData("click Button_Comfirm", "{\"type\":2,\"phoneInfo\":{\"name\":\"\",\"number\":\"188\"},\"content\":\"hello\"}", false)]
        [InlineData("click Button_Quit", "{\"type\":3,\"phoneInfo\":null,\"content\":null}", false)]
        [InlineData("wait 59", null, true)]
        [InlineData("wait 60.1", "{\"type\":3,\"phoneInfo\":null,\"content\":null}", false)]
        [InlineData("{\"TypeId\":208,\"Message\":{\"state\":1}}", null, false)]
        [InlineData("{\"TypeId\":202,\"Message\":{\"state\":0,\"cleanui\":0}}", null, false)]
        [InlineData("{\"TypeId\":202,\"Message\":{\"state\":0,\"cleanui\":1}}", null, true)]
        public void TheDialogAnswersAndHides(string action, string contact, bool shown)
        {
            var output = PlayerRun.Run(Comfirm(2, "hello", Info("", "188")) + action + "\nscreen\n");
            if (contact == null)
            {
                // The trailing comma keeps other command types that begin with "Contact" from
                // matching.
                Assert.DoesNotContain("commandType:Contact,", output);
            }
            else
            {
                Assert.Contains(Contact(contact), output);
            }
            Assert.Equal(shown, PlayerRun.Line(PlayerRun.LastScreen(output), "PhoneView(Clone)") != null);
        }

        [Fact]
        public void EmptyPhoneInfosLogsTheErrorAndShowsNothing()
        {
            // PlayerRun.Run is used directly rather than Screens, because the error line here is
            // expected.
            var output = PlayerRun.Run(Comfirm(1, "", "") + "screen\n");
            Assert.Contains("Error: platform contact but phone info is empty", output);
            Assert.Null(PlayerRun.Line(PlayerRun.LastScreen(output), "PhoneView(Clone)"));
        }

        [Fact]
        public void AnEarlierShowingsTimerDoesNotHideTheNextShowing()
        {
            var show = Comfirm(1, "", Info("", "188"));
            // At the last screen, 65 s have passed since the first showing but only 45 s since the
            // second. The single Contact line is the Quit's answer, so no timeout may fire for the
            // first showing.
            var output = PlayerRun.Run(show + "click Button_Quit\nwait 20\n" + show + "wait 45\nscreen\n");
            Assert.NotNull(PlayerRun.Line(PlayerRun.LastScreen(output), "PhoneView(Clone)"));
            Assert.Single(output.Split('\n'), l => l.Contains("commandType:Contact,"));
        }
    }
}
