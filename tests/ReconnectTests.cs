using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    // The lost-connection job through the whole program: the game server closes the game connection after
    // login, then holds back the answer to a rename past the client's 2 s time-out; each time the client
    // reconnects and enters again, and the held request is resent and goes on to the match search.
    public class ReconnectTests
    {
        [Fact]
        public void AClosedGameConnectionAndAnOverdueRenameEachEndInEnteringAgainAndTheRenameIsResentAndMatched()
        {
            using (ProgramRun run = new ProgramRun("--close-game-after 1 --hold-reply EditSelfCard_CS --match-delay 30"))
            {
                string output = run.Play("until $L/BgFrame/StartObj 60\nwait 2\n"
                    + "type $L/BgFrame/StartObj/NameObj/PlayerName/Input 小明\nclick $L/BgFrame/BtnLogin\nwait 5\ndump");
                Assert.Matches("closing the game connection[\\s\\S]*entered again[\\s\\S]*holding back EditSelfCard_CS"
                    + "[\\s\\S]*entered again[\\s\\S]*renamed to \"小明\"[\\s\\S]*searches a match", run.ServerLog);
                Assert.Contains("held EditSelfCard_CS dropped: its connection is closed", run.ServerLog);
                Assert.Single(Regex.Matches(run.ServerLog, "renamed to"));
                Assert.Matches("CheckStateDisconnect[\\s\\S]*CheckStateEnterGame[\\s\\S]*CheckStateResendMsg[\\s\\S]*重新发送验证消息：1", output);
                Assert.Matches("匹配中\\(\\d+秒\\)", output);
            }
        }
    }
}
