using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    // The fight and the end of a match through the whole program: a match found by the game server, the
    // fight's frames from the match server driving the client's players, its own end of the match.
    public class MatchTests
    {
        const string Normal = "Driver/Canvas/UIComponentNormal";
        const string Weapons = Normal + "/DeadUI(Clone)/UIChangeWeapon/WeaponContainer/Container/WeaponItem(Clone)";
        const string Exchange = Normal + "/ExchangePanel(Clone)/Exchange/ItemContainer/ExchangeItem(Clone)/ShopItem";
        const string End = "Driver/Canvas/UIComponent/GameEndUI(Clone)";
        const string Emotion = "Driver/Canvas/UIComponent/GameUI(Clone)/Emotion";
        const string OverPlayers = "Driver/GameCanvas2/ItemOnPlayer";
        const string Rank = "Driver/Canvas/UIComponent/GameUI(Clone)/RankBg";

        // From the lobby into the fight: the select-weapon screen, then relive with the chosen weapon.
        const string ToFight = "until $L/BgFrame/StartObj 60\nclick $L/BgFrame/BtnLogin\nuntil " + Weapons + " 30\ndump\n"
            + "click " + Weapons + "#2/SelectItem\nclick " + Normal + "/DeadUI(Clone)/UIChangeWeapon/ReliveItem/BtnRelive\nwait 3.5\n";

        [Fact]
        public void TheFightStartsAnEmoteShowsOverThePlayerWalkingReachesAShopPointWhoseSkillIsBoughtWithTheScoreAndUsedWithSpace()
        {
            using (ProgramRun run = new ProgramRun("--match-delay 1"))
            {
                // then the emote bar opened, emote 2 sent: shown over the player, gone after its 2 s
                string output = run.Play(ToFight + "key W down\nuntil " + Exchange + "/Button 8\nkey W up\n"
                    + "click " + Exchange + "/Button\nwait 0.5\ndump\nkey Space down\nwait 0.2\nkey Space up\nwait 0.5\ndump\n"
                    + "click " + Emotion + "/Button\nwait 0.5\ndump " + Emotion + "/List\n"
                    + "click " + Emotion + "/List/Emotion2\nwait 0.5\ndump " + OverPlayers + "\ndump " + Rank + "\nwait 3\ndump " + OverPlayers, seconds: 60);
                Assert.Matches("online in combat 1", run.ServerLog);
                Assert.Equal(4, Regex.Matches(output, "WeaponItem\\(Clone\\)/Name").Count);
                Assert.Equal(3, Regex.Matches(output, "Emotion/List/Emotion\\d/Emotion\\d\\(Clone\\)").Count);
                Assert.Matches("PlayerItemUp\\(Clone\\)/ChatItem/Emotion2\\(Clone\\)\n[^\n]*PlayerItemUp\\(Clone\\)/Name/Text \"No\\.\\d+ no_nam", output);
                Assert.Single(Regex.Matches(output, "ChatItem/Emotion"));
                Assert.Contains("ExchangeItem(Clone)/ShopItem/HasExchange \"已兑换\"", output);   // weapon 2, chosen
                // 12 players (the AIs fill the match); the skill costs 10 of the 30 points. Spending points does not
                // redraw the bar: it is ranked again at the next score change, and once a killed AI falls to 20 too,
                // it shares a higher rank with the player. One of its readings, up to 2.2 s after the purchase, shows both
                Assert.Matches("RankItem\\(Clone\\)/PlayerName \"No\\.12 no_nam\"\n[^\n]*RankItem\\(Clone\\)/Score \"20\"", output);
                Assert.Matches("GameUI\\(Clone\\)/Skill1/Text \"\\d+\"", output);
                Assert.DoesNotContain("[Exception]", output);
            }
        }

        [Fact]
        public void TheMatchEndsByItselfTheServerStoresTheExpAndTheResultScreenLeadsBackToTheLobby()
        {
            using (ProgramRun run = new ProgramRun("--match-delay 1"))
            {
                // The logic clock set to 3 s before the end; the client ends the match by itself.
                string output = run.Play(ToFight + "set lib.utils.DateTimeUtils.logicTime 357000\n"
                    + "until " + Normal + "/AddStarAnimationPanel(Clone) 20\nuntil " + End + "/ConfirmBtn 60\nwait 1\ndump\n"
                    + "click " + End + "/Frame/BtnStatistic\nwait 0.5\ndump\nclick " + End + "/ConfirmBtn\nuntil $L/BgFrame/StartObj 10\ndump\ndump Driver/GameCanvas1/MapItem");
                Assert.Matches("exp now \\d+[\\s\\S]*weapon 2 used[\\s\\S]*combat 1 ended", run.ServerLog);
                // the ten first of the 12 players, the player among them
                Assert.Equal(10, Regex.Matches(output, "RankItemBig\\(Clone\\)/Name/Text").Count);
                Assert.Contains("RankItemBig(Clone)/Name/Text \"no_nam\"", output);
                Assert.Contains("Statistic/InfoItem3/Content \"散弹枪\"", output);
                Assert.Contains("[screen] " + ProgramRun.Lobby + "/BgFrame/StartObj/BtnMyInfo", output);
                Assert.DoesNotContain("MapItem/TowerPoint", output);   // the map's views left with the match
                Assert.DoesNotContain("[Exception]", output);

                string again = run.Play("until $L/BgFrame/StartObj 60\nclick $L/BgFrame/StartObj/BtnMyInfo\nwait 1\ndump");
                // the match's score (30 points at the start, less what a death took) is the exp, below level 2's 100
                string exp = Regex.Match(run.ServerLog, "exp now (\\d+)").Groups[1].Value;
                Assert.Contains("PlayerInfo/Bg/LevelItem/ProgressItem/Text \"" + exp + " %\"", again);
            }
        }
    }
}
