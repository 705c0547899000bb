/*
 * Tests the fight logic by driving the game's singletons directly, with no scene or server. Fight
 * rebuilds the shared state the way the game does: tiny config tables go straight into
 * ConfigManager's private cache by reflection, then the layers, a one-wall test map, the managers
 * and a main player with id 5. The constructor sends CDN loads to a missing folder. Dispose
 * restores the cache snapshot taken when the instance was built and clears statics that were built
 * from the tiny tables. The network tests open a loopback UdpClient as the match server, complete
 * its handshake through NetworkSystem reached by reflection, and count the datagrams it receives
 * to check sends and resends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Assets.Lib.config;
using Assets.Lib.Fight.Action.EnemyAI.SubAI;
using Assets.Lib.Fight.Data;
using Assets.Lib.Fight.Effect;
using Assets.Scripts.Data;
using Assets.Scripts.Scene;
using Assets.Scripts.Scene.Vo;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Dead;
using Assets.Scripts.UI.Login;
using Assets.Scripts.UI.Login.LoginProgress;
using Assets.Scripts.UI.Match;
using Assets.Scripts.UI.RoleData;
using com.msg;
using lib.config;
using lib.Data;
using lib.exportConfig;
using lib.Manager;
using lib.resource;
using lib.utils;
using lib.view;
using Lib.Fight.action;
using Lib.Fight.Data;
using Lib.Fight.Manager;
using Lib.Role;
using UnityEngine;
using WELDAREX.UI.Component.Data;
using Xunit;

namespace Tests
{
    // The fight (frames, ticks, hits, resends) and the map.
    public class FightTests : IDisposable
    {
        /// <summary>
        /// The main player's id: LoginDataManager.playerId, and the player_id of every test action.
        /// </summary>
        const int Me = 5;

        /// <summary>
        /// A shallow copy taken when xUnit builds the instance, before Fight replaces any table.
        /// Table assigns a new dictionary rather than editing the old one, so the copied inner
        /// tables stay as they were.
        /// </summary>
        readonly Dictionary<string, Dictionary<int, IConfig>> mTables = new Dictionary<string, Dictionary<int, IConfig>>(Tables());

        // What the fight loads is looked for in an empty folder here, never at the CDN address that the code names.
        public FightTests()
        {
            ResPath.CDNPath = "file://" + System.IO.Path.GetTempPath() + "no-cdn";
        }

        // The tables here are tiny: put the parsed tables back and forget what was built from them.
        public void Dispose()
        {
            // The dictionary is cleared and refilled in place, so the object that ConfigManager's
            // static field refers to stays the same.
            Tables().Clear();
            foreach (KeyValuePair<string, Dictionary<int, IConfig>> table in mTables) Tables().Add(table.Key, table.Value);
            LevelItem.ExpDic = null;
            LevelItem.MaxLevel = LevelItem.MaxExp = 0;
            SetStatic(typeof(LadderTournament), "rankDic", null);
            SetStatic(typeof(LadderTournament), "mDefaultCfg", null);
            SetStatic(typeof(PlayerName), "mNameDic", null);
        }

        // A wall (type 0) right of the spawn point and a block only bullets stop at (type 1) left of it.
        const string MapXml = @"<MapVo><mapName>t</mapName><mapSizeX>40</mapSizeX><mapSizeY>40</mapSizeY>
<listBlock>
<BlockVo><posX>5</posX><posY>0</posY><type>0</type><sizeX>2</sizeX><sizeY>10</sizeY><angle>0</angle></BlockVo>
<BlockVo><posX>-5</posX><posY>0</posY><type>1</type><sizeX>2</sizeX><sizeY>10</sizeY><angle>0</angle></BlockVo>
</listBlock>
<listPlayerPoint><PointVo><posX>0</posX><posY>0</posY></PointVo></listPlayerPoint>
<listUpObject/><listGear/><listPathPoint><PathPoint><index>1</index><posX>0</posX><posY>0</posY></PathPoint></listPathPoint>
</MapVo>";

        [Fact]
        public void MapXmlIsReadAndAWallStopsAMoverWhileABulletOnlyBlockDoesNot()
        {
            LoadMap();
            MapVo map = MapDataMgr.instance.mapData;
            Assert.Equal("t", map.mapName);
            // listBlock keeps the XML order: the wall first, then the bullet-only block.
            Assert.Equal(new[] { 0, 1 }, map.listBlock.ConvertAll(b => b.type));

            // Speed is per millisecond: 0.01 over Update(1000) is 10 units, enough to carry the
            // mover from 0 past the wall's near face at x 4 (posX 5, sizeX 2).
            MoveData right = Mover(0.01f);
            right.Update(1000);
            Assert.True(right.isBlock);
            Assert.Equal(3.5f, right.position.x, 3); // wall face at x 4, less the mover's radius

            // The blockList names only BlockType.Normal and the type 1 block does not stop this
            // mover, so it travels the full -0.01 × 1000 = -10.
            MoveData left = Mover(-0.01f);
            left.Update(1000);
            Assert.False(left.isBlock);
            Assert.Equal(-10f, left.position.x, 3);
        }

        [Fact]
        public void FramesRunInSendIdOrderAndAFrameAfterAGapWaitsForIt()
        {
            // Fight resets the fight singletons, and Init and InitCombat start a fresh frame
            // queue, in which send_id 1 is the first frame that runs.
            Player me = Fight();
            GameLogic logic = GameLogic.instance;
            logic.Init();
            logic.InitCombat();
            MoveData move = me.GetData().logicMoveData;

            logic.PushFrameAction(Frame(1, MoveTo(1)));
            logic.PushFrameAction(Frame(3, MoveTo(3))); // send_id 2 is missing: 3 waits
            logic.PushFrameAction(Frame(3, MoveTo(7))); // a repeat of a waiting frame is dropped
            // This Update runs only send_id 1, leaving 3 queued behind the gap.
            logic.Update();
            Assert.Equal(1f, move.moveToPos.x);

            // With 2 in, one Update runs 2 and then the waiting 3, so the last move wins at x 3.
            // The dropped repeat with x 7 never runs.
            logic.PushFrameAction(Frame(2, MoveTo(2)));
            logic.Update();
            Assert.Equal(3f, move.moveToPos.x);

            logic.PushFrameAction(Frame(2, MoveTo(9))); // already run: stale
            logic.Update();
            Assert.Equal(3f, move.moveToPos.x);
        }

        [Fact]
        public void TicksRunInTheOrderAddedAndTheMatchEndsPast360000Ms()
        {
            Fight();
            // A TickManager of its own: the game's one holds whatever managers other tests added.
            TickManager ticks = new TickManager { mTreeManager = EnemyTreeManager.instance, mMoveMgr = MoveManager.instance };
            List<string> log = new List<string>();
            // Each Probe logs its name followed by the delta, so "b50" is b's frame of 50 ms.
            ITick a = new Probe("a", log), b = new Probe("b", log);
            // b goes in before a, so the logged order shows the order they were added, not their
            // names.
            ticks.AddTick(b);
            ticks.AddTick(a);
            ticks.AddTick(b); // refused: ticked once a frame
            // The end of the match opens the star animation (UI row 26) and turns input off: it needs the
            // screen's UI layers and joysticks that Driver's scene holds.
            foreach (string part in new[] { "Normal", "Hint", "/JoystickLeft/Arrow", "/JoystickLeft/Image", "/JoystickRight/Image", "/JoystickCenter/Image" })
            {
                Make("Driver/Canvas/UIComponent" + part);
            }
            // GetComponent gives null when the component is absent, which the object's bool
            // conversion reads as false, so the Canvas is added only once.
            if (!Make("Driver/Canvas").GetComponent<Canvas>()) Make("Driver/Canvas").AddComponent<Canvas>();
            UIManager.instance.Init(Make("Driver/Canvas"));
            Table<UIConfig>("id|prefab\n26|UI/AddStar/AddStarAnimation\n");
            // The game is marked as started so that the end can turn it off below.
            GameControl.instance.isGameStart = true;

            // logicTime starts 50 ms short of 360000. The first 50 ms frame lands exactly on
            // 360000, which does not end the match, so the end needs strictly more than 360000.
            DateTimeUtils.logicTime = 360000 - 50;
            ticks.OnLogicFrame(50);
            Assert.Equal(new[] { "b50", "a50" }, log);
            Assert.Equal(360000, DateTimeUtils.logicTime);
            Assert.False(PlayerDataManager.instance.hasWin);
            Assert.True(GameControl.instance.isGameStart);

            // The second frame takes logicTime to 360050, past the limit: the match is won and the
            // game stops.
            ticks.OnLogicFrame(50);
            Assert.True(PlayerDataManager.instance.hasWin);
            Assert.False(GameControl.instance.isGameStart);
        }

        [Fact]
        public void BulletHitsLowerAnEnemysHpAndTheKillScoresForTheShooter()
        {
            Fight();
            // Monster 7 in Fight's table has HP 30 and reward 5.
            Enemy enemy = new Enemy(new EnemyData(ConfigManager.instance.GetConfigByKey<MonsterConfig>(ConfigIndex.Monster, 7)));
            EnemyManager.instance.AddEnemy(enemy);

            // Each Shoot fires one bullet of the given damage: 20 of 30 leaves 10 HP, so the kill
            // needs a second shot.
            Shoot(20);
            Assert.Equal(10, enemy.Hp);
            Assert.Equal(20, StatisticManager.instance.GetWeaponScoreList(Me).Sum(score => score.damage)); // the hp it took
            Assert.Single(EnemyManager.instance.GetEnemyArr());
            PlayerData shooter = PlayerDataManager.instance.GetOrAddPlayer(Me);
            // Damage alone adds nothing to realScore before the kill.
            Assert.Equal(0, shooter.realScore);

            Shoot(20);
            // The second 20 exceeds the 10 HP left, so HP drops to 0 or below and the enemy leaves
            // EnemyManager.
            Assert.True(enemy.Hp <= 0);
            Assert.Empty(EnemyManager.instance.GetEnemyArr());
            // The monster's reward: curScore reads the live score (coins) and its setter writes realScore,
            // so AddScore's curScore += reward leaves coins + reward in realScore.
            Assert.Equal(shooter.curScore + 5, shooter.realScore);
        }

        [Fact]
        public void AnActionIsResentUntilItComesBackInAFrame()
        {
            Fight();
            // Port 0 lets the system pick a free loopback port, and ConnectMatchServer reads that
            // port back from LocalEndPoint.
            using (UdpClient match = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                ConnectMatchServer(match);
                try
                {
                    GameLogic logic = GameLogic.instance;
                    logic.Init();
                    logic.InitCombat();
                    // The action goes out at once as one datagram. Its 1 and 2 are the x and y
                    // that the answer below must carry.
                    logic.SendAction(InputActionDefine.SetMoveTo, 0, 1, 2);
                    Assert.Equal(1, Sent(match));

                    ActionMsgControl.instance.OnNatureFrame(100); // waits 100 ms + ping (100)
                    Assert.Equal(0, Sent(match));
                    // A total of 250 ms passes the 200 ms wait, so the action goes out a second
                    // time.
                    ActionMsgControl.instance.OnNatureFrame(150);
                    Assert.Equal(1, Sent(match));
                    ActionMsgControl.instance.OnNatureFrame(100); // and waits again
                    Assert.Equal(0, Sent(match));

                    logic.PushFrameAction(Frame(1, MoveTo(9))); // an older action of that kind: no answer to this one
                    // Another 250 ms passes the renewed wait, and the send_id 1 frame did not
                    // answer the action, so it is sent a third time.
                    ActionMsgControl.instance.OnNatureFrame(250);
                    Assert.Equal(1, Sent(match));

                    // Same action id, player, x 1 and y 2 as the action sent, so this frame
                    // answers it.
                    CombatActionInfo echo = MoveTo(1);
                    echo.y_pos = 2;
                    logic.PushFrameAction(Frame(2, echo));
                    // Even 1000 ms later nothing is resent, because the action has been answered.
                    ActionMsgControl.instance.OnNatureFrame(1000);
                    Assert.Equal(0, Sent(match));
                }
                finally
                {
                    // Runs even after a failed assert: disconnecting with the same 4 and running
                    // the loop once leaves no open connection for the next network test.
                    Net("DisconnectServer", 4);
                    Net("RunLoop");
                }
            }
        }

        // The rules the fight and its end rest on.

        [Fact]
        public void AKilledMonsterDropsItsBuffAndMaterialsAndTheNearPlayerPicksThemUp()
        {
            Player me = Fight();
            // Replaces monster 7 with one that drops things: HP 10, DropRate 100, Drop 1,
            // RewardArr 2 and RewardDrop 3,4. Buff 1's param 3 is the weapon the player ends with,
            // and material 2 is the one counted below.
            Table<MonsterConfig>("id|HP|DropRate|Drop|RewardArr|RewardDrop|range|monsterView|imgSize\n7|10|100|1|2|3,4|500|Boss1|1000\n");
            Table<BuffConfig>("id|type|param|icon|weight\n1|1|3|b.png|1\n");
            Table<MaterialConfig>("id|miniIcon\n2|m.png\n");
            Enemy enemy = new Enemy(new EnemyData(ConfigManager.instance.GetConfigByKey<MonsterConfig>(ConfigIndex.Monster, 7)));
            enemy.SetOrigionState(new Vector3(0.5f, 0, 0), Vector3.right); // a buff is picked up within 1
            EnemyManager.instance.AddEnemy(enemy);

            // 10 damage against HP 10 kills the monster at once, with the main player as the
            // killer.
            enemy.Attacked(10, RoleType.Player, Me);
            List<DropItem> drops = DropItemManager.instance.GetDropItemList();
            Assert.Single(drops, d => d.data is DropItemWeapon);
            Assert.Equal(3, drops.Count(d => d.data is DropItemMaterial)); // RewardDrop 3,4: from 3 to below 4

            // 1000 is the full HP a relived player has, as the relive test shows.
            me.Hp = 1000; // a dead player picks nothing up
            // Ten 50 ms frames, 500 ms in all, with a pickup check after each.
            for (int i = 0; i < 10; i++)
            {
                DropItemManager.instance.OnLogicFrame(50);
                DropItemManager.instance.RoleGetDetDropItem(me.GetData());
            }
            Assert.Empty(DropItemManager.instance.GetDropItemList());
            // Weapon 3 comes from buff 1's param, and the three of material 2 match the three
            // material drops.
            Assert.Equal(3, me.GetData().curWeapon);
            Assert.Equal(3, me.GetData().GetMaterial(2));
        }

        [Fact]
        public void AnExchangeWithTooFewMaterialsChangesNothingAndWithEnoughPaysForTheSkill()
        {
            Player me = Fight();
            // Exchange 2 costs 40 of material 1 and gives skill 2.
            Table<ExchangeConfig>("id|material|effect|param\n2|1,40|1|2\n");
            BattlePlayerData data = me.GetData();

            GameLogic.instance.PlayerBuySkill(Me, 2); // 30 of material 1 at the start
            Assert.Equal(30, data.GetMaterial(1));
            Assert.Equal(0, data.curSkill);

            // 30 + 10 = 40 is exactly the price, so the purchase uses up all of material 1.
            me.AddMaterial(1, 10);
            GameLogic.instance.PlayerBuySkill(Me, 2);
            Assert.Equal(0, data.GetMaterial(1));
            Assert.Equal(2, data.curSkill);
        }

        [Fact]
        public void AShotPlayerSeesHisKillerLosesAThirdOfHisScoreToHimAndRelivesOnABornPoint()
        {
            Player me = Fight();
            // The main player is relived too, so that he can be shot. His spawn is the map's only
            // player point, at 0,0.
            Player killer = Alive(6);
            PlayerDataManager.instance.SetPlayerName(6, "Killer");
            me = Alive(Me);
            Assert.Equal(Vector3.zero, me.position); // the test map's born point

            // Player 6's bullet of 1000 kills the main player.
            Shoot(1000, 6);
            Assert.True(me.GetData().isDead);
            Assert.Contains("Killer", DeadUIDataManager.instance.killHint);
            // Both players start with 30 of material 1. The victim loses a third, 10, to the
            // killer: 30 - 10 = 20 and 30 + 10 = 40.
            Assert.Equal(20, me.GetData().GetMaterial(1));
            Assert.Equal(40, killer.GetData().GetMaterial(1));

            // He is relived again on the born point, with full HP of 1000.
            me = Alive(Me);
            Assert.False(me.GetData().isDead);
            Assert.Equal(1000, me.Hp);
            me.Attacked(1000, RoleType.Enemy, 99); // a monster's hit
            // A kill by a monster shows this fixed text in the hint instead of a player's name.
            Assert.Contains("小怪", DeadUIDataManager.instance.killHint);
        }

        [Fact]
        public void AMonsterThatKilledAPlayerHitsTheNextOneInItsNextAttack()
        {
            Fight();
            Player first = Alive(6);
            Player me = Alive(Me);
            // Damage 1000 makes one hit kill.
            EnemyData monster = new EnemyData(ConfigManager.instance.GetConfigByKey<MonsterConfig>(ConfigIndex.Monster, 7)) { damage = 1000 };

            // Each SubAIAttack is one attack cycle on the target set before SetData.
            SubAIAttack attack = new SubAIAttack { _myTarget = first };
            attack.SetData(monster);
            attack.OnLogicFrame(150); // past damageTime: the hit lands
            Assert.True(first.GetData().isDead);
            attack.OnLogicFrame(50);  // the target is dead: the cycle ends early
            Assert.True(attack.AIEnd);

            // A fresh cycle on the same EnemyData: nothing the first kill left in the data keeps
            // this hit from landing.
            attack = new SubAIAttack { _myTarget = me };
            attack.SetData(monster);
            attack.OnLogicFrame(150);
            Assert.True(me.GetData().isDead);
        }

        [Fact]
        public void AfterAKillPlayersRankByScoreAndEqualScoresShareARank()
        {
            Fight();
            // Player 8 is added but is never relived or shot.
            PlayerManager.instance.AddPlayer(8, Vector3.zero);
            Alive(6);
            Alive(7);
            // Then 6 has 40, the main player and 8 have 30 each, and 7 has 20, so the ranks are 1,
            // 2, 2 and then 4, skipping 3 after the tie.
            Shoot(1000, 6); // 7 gives a third of his 30 to 6

            PlayerDataManager.instance.ResetPlayerRank();
            Assert.Equal(new[] { 1, 2, 2, 4 }, new[] { 6, Me, 8, 7 }.Select(PlayerDataManager.instance.GetPlayerRank));
            // The list's first entry is the top-ranked player, 6.
            Assert.Equal(6, PlayerDataManager.instance.GetPlayerList()[0].id);
        }

        [Fact]
        public void EachEndReportIsResentEvery5sUntilAnsweredAndTheChainGivesUpPast15sAfterTheEnd()
        {
            Fight();
            using (UdpClient match = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                ConnectMatchServer(match);
                // One simulated second: engine time moves on by 1 s, then DelayerManager runs
                // whatever delays are due.
                Action second = () => { EnginePlayer.Step(1f); Assets.Lib.Fight.Manager.DelayerManager.instance.Update(); };
                // The start is set to now, so the 15 s limit counts from this point.
                MatchDataManager.instance.startTime = Time.time;
                MatchDataManager.instance.StartProgress(new MatchProgressSendExp());
                // The first exp report goes out as soon as the progress starts.
                Assert.Equal(1, Sent(match, MsgCombatExp_CS.__msg_id));
                for (int i = 0; i < 4; i++) second();
                // Seconds 1 to 4: nothing is resent yet.
                Assert.Equal(0, Sent(match, MsgCombatExp_CS.__msg_id));
                second();                                                          // 5 s: no answer, sent again
                Assert.Equal(1, Sent(match, MsgCombatExp_CS.__msg_id));

                // Dispatching this event stands in for the server's answer to the exp report, and
                // the chain sends the count report at once.
                Assets.Lib.Event.GlobalDispatcher.instance.Dispatch("GameEvent.ReceiveExpInfo"); // the answer: the count goes
                Assert.Equal(1, Sent(match, MsgCombatCount_CS.__msg_id));
                for (int t = 10; t <= 15; t += 5)                                 // 10 s, 15 s: sent again
                {
                    for (int i = 0; i < 5; i++) second();
                    Assert.Equal(1, Sent(match, MsgCombatCount_CS.__msg_id));
                }
                for (int i = 0; i < 5; i++) second();                             // 20 s, past 15: given up, the match server closed
                Assert.Equal(0, Sent(match, MsgCombatCount_CS.__msg_id));
                // Once the chain gives up it leaves no current progress.
                Assert.Null(MatchDataManager.instance.curProgress);
                Net("RunLoop");
                Assert.False((bool)Net("CheckConnect", 4));
            }
        }

        // ---- the state a fight runs on, built as Driver.Init and the match start build it ----

        static Player Fight()
        {
            // Each table holds only the rows the tests use, such as weapons 1 and 3, bullet 5 and
            // monster 7. A header-only table gives an empty dictionary, so the code finds the
            // table but no rows in it.
            Table<LevelConfig>("id|titleLevel|TotalExp\n1|1|0\n");
            Table<RankConfig>("id|Star\n1|-1,-1\n");
            Table<WeaponConfig>("id|name|bulletType|BulletCount\n1|gun|TestNormalLv1|10\n3|fist|TestNormalLv1|10\n");
            Table<BulletConfig>("id|prefab|damage|speed|range\n5|Bullet/b|10|30|200\n");
            Table<MonsterConfig>("id|HP|reward|range|monsterView|imgSize\n7|30|5|500|Boss1|1000\n");
            Table<ViewConfig>("id|Idle\n1|1\n2|1\n");
            Table<SequenceConfig>("id|frame|action|heightScale\n1|1|0,0|1\n13|1|0,3|1\n");
            Table<GameEventConfig>("id|time\n");
            Table<MonsterTeamConfig>("id\n");
            Dictionary<int, List<string>> names = new Dictionary<int, List<string>>();
            // Every id from 0 up to GOOD_NAME, inclusive, gets a list holding one name.
            for (int i = 0; i <= PlayerName.GOOD_NAME; i++) names[i] = new List<string> { "n" };
            SetStatic(typeof(PlayerName), "mNameDic", names);
            // Only missing layers get a new GameObject, so later Fight calls in the same process
            // keep the first ones.
            foreach (Layer layer in Enum.GetValues(typeof(Layer)))
            {
                if (LayerManager.instance.GetLayer(layer) == null) LayerManager.instance.InitLayer(layer, new GameObject(layer.ToString()));
            }

            LoadMap();
            MapGridMgr.instance.Clear();
            EffectManager.instance.Init();
            EnemyTreeManager.instance.Init();
            EnemyManager.instance.Init();
            PlayerManager.instance.Init();
            // Drops the players left by an earlier test in the same process.
            PlayerManager.instance.ClearAllPlayer();
            PlayerDataManager.instance.Reset();
            StatisticManager.instance.ClearAll();
            ActionMsgControl.instance.Init();
            // The shared TickManager gets the managers that Fight has just reset.
            TickManager.instance.mMoveMgr = MoveManager.instance;
            TickManager.instance.mTreeManager = EnemyTreeManager.instance;

            // playerId is set first, so the player that AddPlayer(Me) adds is the one m_mainPlayer
            // returns.
            LoginDataManager.instance.playerId = Me;
            PlayerManager.instance.AddPlayer(Me, Vector3.zero);
            return PlayerManager.instance.m_mainPlayer;
        }

        // A player of the fight relived through the game (a new one starts dead), past his spawn shield.
        static Player Alive(int id)
        {
            if (PlayerManager.instance.GetPlayer(id) == null) PlayerManager.instance.AddPlayer(id, Vector3.zero);
            // A single 4000 ms action frame runs after the relive, long enough for the spawn
            // shield to end.
            GameLogic.instance.PlayerRelive(id);
            ActionManager.instance.OnLogicFrame(4000);
            return PlayerManager.instance.GetPlayer(id);
        }

        // The scene objects Driver holds, found by path as the game finds them.
        static GameObject Make(string path)
        {
            GameObject found = GameObject.Find(path);
            // An object that already exists is reused, so repeated calls make no duplicates.
            if (found) return found;
            int slash = path.LastIndexOf('/');
            GameObject made = new GameObject(path.Substring(slash + 1));
            // Parents are made the same way from the root down: "Driver/Canvas" makes or finds
            // Driver, then Canvas under it. A path with no '/' gives a root object.
            if (slash > 0) made.transform.SetParent(Make(path.Substring(0, slash)).transform);
            return made;
        }

        // ConfigManager's cache, filled with a table text the way it fills it from the config bundle.
        static void Table<T>(string text) where T : IConfig, new()
        {
            // Keyed by typeof(T).ToString(), the namespace-qualified name. A second call for the
            // same type replaces the whole table.
            Tables()[typeof(T).ToString()] = ConfigUtils.GetConfigDic<T>(text);
        }

        static Dictionary<string, Dictionary<int, IConfig>> Tables()
        {
            return (Dictionary<string, Dictionary<int, IConfig>>)typeof(ConfigManager)
                .GetField("m_configDic", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        static void SetStatic(Type type, string field, object value)
        {
            // GetField gives null when no private static field has that name, so a renamed field
            // fails here with a NullReferenceException.
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        // The map file as the loader hands it over once its bundle is in.
        class LoadedText : AssetBundleProxy
        {
            public LoadedText(string text)
            {
                // The same TextAsset serves as both mAsset and mTestAsset, and the proxy is marked
                // completed and successful, so a lookup gets the text at once without loading.
                mAsset = mTestAsset = new TextAsset(text);
                mIsCompleted = mIsSuccess = true;
            }
        }

        static void LoadMap()
        {
            // The proxy goes into LoaderManager's private cache under the path GetResourcePath
            // makes for map t, so LoadMapData("t", null) finds it already loaded.
            string path = ResourceManager.instance.GetResourcePath("MapData/t_MapData.json");
            Dictionary<string, AssetBundleProxy> loaded = (Dictionary<string, AssetBundleProxy>)typeof(LoaderManager)
                .GetField("mAssetBundleMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(LoaderManager.instance);
            loaded[path] = new LoadedText(MapXml);
            MapDataMgr.instance.LoadMapData("t", null);
        }

        static MoveData Mover(float speedX)
        {
            // range 0.5 is the mover's radius, speed is per millisecond, and only Normal blocks
            // are listed as stopping it.
            return new MoveData
            {
                range = 0.5f,
                speed = new Vector3(speedX, 0, 0),
                blockList = new List<int> { (int)BlockType.Normal },
                walkAction = new WalkAction()
            };
        }

        static CombatFrameInfo Frame(int sendId, CombatActionInfo action)
        {
            // Every test frame has frame_id 0, so only send_id orders them.
            CombatFrameInfo frame = new CombatFrameInfo { send_id = sendId, frame_id = 0 };
            frame.action_list.Add(action);
            return frame;
        }

        static CombatActionInfo MoveTo(float x)
        {
            // y_pos stays 0 here; the resend test sets it on its answer.
            return new CombatActionInfo { action_id = InputActionDefine.SetMoveTo, player_id = Me, x_pos = x };
        }

        // One bullet from a player (the main one by default) flying through the enemies and players, on a
        // frame where the quad tree holds them as EnemyManager and PlayerManager put them there.
        static void Shoot(int damage, int shooter = Me)
        {
            // The quad tree is rebuilt from the live lists on every shot, so roles removed by
            // earlier shots are not hit.
            EnemyTreeManager.instance.ClearQuadTree();
            foreach (IRole role in EnemyManager.instance.GetEnemyArr()) EnemyTreeManager.instance.AddEnemy((AbsRole)role);
            foreach (IRole role in PlayerManager.instance.GetPlayerList()) EnemyTreeManager.instance.AddEnemy((AbsRole)role);
            // The whole flight is one 50 ms OnLogicFrame: the emitter at x -2 and the position at
            // x 1 lie on either side of the roles at x 0 and 0.5.
            BulletData bullet = new BulletData(shooter, 3)
            {
                damage = damage,
                speed = 0.5f,
                subEmitterOnHit = new List<int>(),
                emitterPosition = new Vector3(-2, 0, 0),
                logicMoveData = new MoveData { position = new Vector3(1, 0, 0), speed = new Vector3(0.5f, 0, 0) },
                displayMoveData = new MoveData()
            };
            BulletHit hit = new BulletHit();
            hit.SetData(bullet);
            hit.OnLogicFrame(50);
        }

        class Probe : ITick
        {
            readonly string mName;
            readonly List<string> mLog;
            public Probe(string name, List<string> log) { mName = name; mLog = log; }
            /// <summary>
            /// Only the logic frame is logged; the other ticks do nothing.
            /// </summary>
            public void OnLogicFrame(int _deltaTime) { mLog.Add(mName + _deltaTime); }
            public void OnDisplayFrame(int _deltaTime) { }
            public void OnDisplayFrameEnd() { }
            public void OnNatureFrame(int _deltaTime) { }
        }

        // NetworkSystem is internal to the game: reached by name.
        static object Net(string method, params object[] args)
        {
            // GetType gives null if the type is not found by this full name, and the next line
            // then fails. instance is read from the base type.
            Type type = typeof(GameLogic).Assembly.GetType("NetworkModule.NetworkSystem");
            object net = type.BaseType.GetProperty("instance").GetValue(null);
            return type.GetMethod(method).Invoke(net, args);
        }

        // The match server's UDP handshake: [int 2] in, [int 2][uint host id] back.
        static void ConnectMatchServer(UdpClient match)
        {
            // Disconnects and runs the loop first, so a connection left by an earlier test does
            // not linger.
            Net("DisconnectServer", 4);
            Net("RunLoop");
            Net("ConnectServer", 4, "127.0.0.1", ((IPEndPoint)match.Client.LocalEndPoint).Port, true);
            IPEndPoint client = null;
            // With a 2 s timeout, a missing handshake makes Receive throw a SocketException
            // instead of hanging the test.
            match.Client.ReceiveTimeout = 2000;
            Assert.Equal(2, BitConverter.ToInt32(match.Receive(ref client), 0));
            byte[] reply = new byte[8];
            BitConverter.GetBytes(2).CopyTo(reply, 0);
            BitConverter.GetBytes(7u).CopyTo(reply, 4);
            match.Send(reply, 8, client);
            // Polls up to 200 times at 10 ms, about 2 s in all, running the network loop so it
            // takes in the reply.
            for (int i = 0; i < 200 && !(bool)Net("CheckConnect", 4); i++)
            {
                Thread.Sleep(10);
                Net("RunLoop");
            }
            Assert.True((bool)Net("CheckConnect", 4));
        }

        // Counts the combat actions (or messages of the id) that reach the match server within 200 ms:
        // [int 0][uint id][int len][body].
        static int Sent(UdpClient match, uint msgId = 0)
        {
            int count = 0;
            // Poll waits up to 200000 µs (200 ms) for each next datagram, so counting ends 200 ms
            // after the last one and leaves nothing queued for the next call.
            while (match.Client.Poll(200000, SelectMode.SelectRead))
            {
                IPEndPoint from = null;
                byte[] data = match.Receive(ref from);
                Assert.Equal(0, BitConverter.ToInt32(data, 0));
                // A msgId of 0 stands for combat actions.
                Assert.Equal(msgId == 0 ? MsgCombatAction_CS.__msg_id : msgId, BitConverter.ToUInt32(data, 4));
                count++;
            }
            return count;
        }
    }
}
