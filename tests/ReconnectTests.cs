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

        [Fact]
        public void ALostMatchConnectionReconnectsAndTheFightGoesOnFromWhereItWas()
        {
            using (ProgramRun run = new ProgramRun("--match-delay 1 --pause-match-after 5"))
            {
                string output = run.Play("until $L/BgFrame/StartObj 60\nclick $L/BgFrame/BtnLogin\n"
                    + "until Driver/Canvas/UIComponentNormal/DeadUI(Clone) 30\nwait 7\ndump\nwait 8\ndump");
                Assert.Matches("stops answering[\\s\\S]*answers again[\\s\\S]*online again in combat 1 at frame", run.ServerLog);
                Assert.Matches("closeSelf导致开始重连MatchServer[\\s\\S]*发送重新上线消息[\\s\\S]*重新上线成功", output);
                // the fight's clock went on after the reconnect: the frames kept their order
                MatchCollection shown = Regex.Matches(output, "TimeBg/Text \"05:(\\d\\d)\"");
                Assert.Equal(2, shown.Count);
                Assert.True(int.Parse(shown[0].Groups[1].Value) - int.Parse(shown[1].Groups[1].Value) >= 5, output);
                Assert.DoesNotContain("[Exception]", output);
            }
        }
    }
}
