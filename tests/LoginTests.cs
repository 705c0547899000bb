/*
 * Drives the whole program with ProgramRun scripts, then checks the client's screen dumps and the
 * server's log. Each test plays its scripts in order within one run, so a later play sees the
 * accounts and stored prefs that earlier plays left behind.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    // The login, rename and match jobs through the whole program: the client logs in by itself (the web
    // platform from the page URL, the editor by its account), enters the game server and shows the start page.
    public class LoginTests
    {
        /// <summary>
        /// Every script starts with this step, so no action begins before the lobby's start object
        /// appears; the limit given is 60.
        /// </summary>
        const string StartPage = "until $L/BgFrame/StartObj 60\n";
        const string NameInput = "$L/BgFrame/StartObj/NameObj/PlayerName/Input";

        [Fact]
        public void WebLoginCreatesTheRoleAndEntersAndTheEditorLogsInAgainByItsSignUntilThePasswordIsWrong()
        {
            using (ProgramRun run = new ProgramRun())
            {
                string web = run.Play(StartPage + "dump");
                Assert.Contains("[screen] " + ProgramRun.Lobby + "/BgFrame/StartObj/NameObj/PlayerName/Input [no_nam]", web);
                Assert.Matches("role created: player 10001 \"no_name\" for 6924250[\\s\\S]*player 10001 \"no_name\" entered", run.ServerLog);

                run.Play(StartPage, "WindowsEditor");
                // The first editor play logs a new account; its word is captured so the second
                // play can be checked against the same account.
                Match account = Regex.Match(run.ServerLog, "new account (\\w+)");
                Assert.True(account.Success, run.ServerLog);
                run.Play(StartPage, "WindowsEditor");
                Assert.Contains("account " + account.Groups[1].Value + " by its sign", run.ServerLog);

                string prefs = Path.Combine(run.Data, "Persistent/PlayerPrefs.txt");
                // Replaces whatever word follows the PassWord tab with "wrong", so the next editor
                // login must fail.
                File.WriteAllText(prefs, Regex.Replace(File.ReadAllText(prefs), "PassWord\t\\w+", "PassWord\twrong"));
                string refused = run.Play("until Driver/Canvas/UIComponentNormal/HintWindow(Clone) 30\ndump", "WindowsEditor");
                Assert.Contains("HintWindow(Clone)/Bg/Text \"帐号或密码错误\"", refused);
                // A refused login never reaches the lobby's start object.
                Assert.DoesNotContain(ProgramRun.Lobby + "/BgFrame/StartObj", refused);
            }
        }

        [Fact]
        public void AForbiddenNameIsRefusedAGoodOneIsStoredAndAMatchCanBeCancelledWhileWaitingOrFound()
        {
            // With a match delay of 3, the first search is cancelled after 1, before a match can
            // come. The second search waits 5, long enough for one, which is why the log shows a
            // single "match found".
            using (ProgramRun run = new ProgramRun("--match-delay 3"))
            {
                string output = run.Play(StartPage
                    + "type " + NameInput + " 我是GM\nclick $L/BgFrame/BtnLogin\nuntil Driver/Canvas/UIComponentNormal/HintWindow(Clone) 10\ndump\n"
                    + "click Driver/Canvas/UIComponentNormal/HintWindow(Clone)/Bg/ConfirmBtn\n"
                    + "type " + NameInput + " 小明\nclick $L/BgFrame/BtnLogin\nwait 1\ndump\nclick $L/LoadingObj/BackBtn\nwait 4\ndump\n"
                    + "click $L/BgFrame/BtnLogin\nwait 5");
                Assert.Contains("HintWindow(Clone)/Bg/Text \"名字中不能包含敏感词\"", output);
                // The refused name never reaches the server.
                Assert.DoesNotContain("我是GM", run.ServerLog);
                Assert.Matches("renamed to \"小明\"[\\s\\S]*searches a match[\\s\\S]*stopped searching[\\s\\S]*searches a match"
                    + "[\\s\\S]*match found[\\s\\S]*match: handshake", run.ServerLog);
                Assert.Single(Regex.Matches(run.ServerLog, "match found"));
                // The waiting button shows a counter of whole seconds while the match is searched.
                Assert.Matches("匹配中\\(\\d+秒\\)", output);
                Assert.Contains("[screen] " + ProgramRun.Lobby + "/BgFrame/StartObj/NameObj/PlayerName/Input [小明]", output);
            }
        }
    }
}
