/*
 * Tests of the lobby's rules and of its screens. The first four tests call game code directly:
 * they swap singletons into Singleton<T>.m_instance by reflection, put tiny config tables in
 * ConfigManager's dictionary and use a recording connection in place of the game server. The last
 * three run the whole program through ProgramRun scripts and check its screen dumps and server
 * log. Each test object copies the table dictionary when it is built and keeps every singleton it
 * replaces, and Dispose puts both back, newest swap first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Assets.Scripts;
using Assets.Scripts.Data;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Login;
using Assets.Scripts.UI.RoleData;
using Assets.Scripts.UI.Shop;
using com.msg;
using lib.config;
using lib.exportConfig;
using lib.Manager;
using lib.singleton;
using NetworkModule;
using ProtoBuf;
using UnityEngine;
using WELDAREX.UI.Component.Data;
using WELDAREX.UI.Component.Data.UI;
using Xunit;

namespace Tests
{
    // The client's rules under the lobby's jobs (the shop's coin check, dress items, the hidden key
    // codes), each through the game's own code; then the jobs themselves through the whole program.
    public class LobbyTests : IDisposable
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// The game's assembly, found through one of its types, so that internal types like
        /// NetworkSystem can be fetched by their full names.
        /// </summary>
        static readonly Assembly Game = typeof(GMPrint).Assembly;

        /// <summary>
        /// A copy of ConfigManager's tables taken as the field initialisers run, before the
        /// constructor adds the tiny LevelConfig and RankConfig tables, so Dispose can put back the
        /// tables that were there before the test.
        /// </summary>
        readonly Dictionary<string, Dictionary<int, IConfig>> mTables = new Dictionary<string, Dictionary<int, IConfig>>(Tables());
        /// <summary>
        /// Each entry is { singleton type, instance it replaced }. Dispose walks it backwards, so a
        /// type swapped twice ends with its first saved value.
        /// </summary>
        readonly List<object[]> mSingletons = new List<object[]>();

        // The player's data that the lobby holds is built from these.
        public LobbyTests()
        {
            // One level row: level 1 needs 0 total exp. The first line names the columns and '|'
            // separates the cells.
            Table<LevelConfig>("id|titleLevel|TotalExp\n1|1|0\n");
            // One rank row, for the player's data the lobby builds.
            Table<RankConfig>("id|Star\n1|-1,-1\n");
            // Not logged in: its constructor would read the name tables.
            Keep(typeof(LoginDataManager), RuntimeHelpers.GetUninitializedObject(typeof(LoginDataManager)));
        }

        // The tables here are tiny and the singletons made for the test: put back what was there.
        public void Dispose()
        {
            // LevelItem's statics go back to null and zero, and LadderTournament's two static
            // fields below go back to null, so a later test does not see what they held during
            // this test.
            LevelItem.ExpDic = null;
            LevelItem.MaxLevel = LevelItem.MaxExp = 0;
            // The dictionary is emptied and refilled rather than replaced, so ConfigManager's
            // field keeps the same dictionary object.
            Tables().Clear();
            foreach (KeyValuePair<string, Dictionary<int, IConfig>> table in mTables) Tables().Add(table.Key, table.Value);
            typeof(LadderTournament).GetField("rankDic", All).SetValue(null, null);
            typeof(LadderTournament).GetField("mDefaultCfg", All).SetValue(null, null);
            // Restores each singleton in reverse order of replacement.
            for (int i = mSingletons.Count - 1; i >= 0; i--) Swap((Type)mSingletons[i][0], mSingletons[i][1]);
        }

        [Fact]
        public void PurchaseWithTooFewCoinsShowsTheHintToGetCoinsAndSendsNothing()
        {
            // Shop entry 2 sells item 2001 for 10 coins; the player has 9, then exactly 10.
            Table<ShopConfig>("id|item_list|price|unlock\n2|{2001,1}|{1,10}|\n");
            List<byte[]> sent = GameServer();
            Dictionary<int, GameObject> shown = Screens(UIDefine.HintWindow, UIDefine.GetCoinPanel);
            PlayerDataManager.instance.selfData.info.coin = 9;
            ShopDataManager.instance.curIndex = 2;
            // The panel is made without running its constructor; OnBuy reads the chosen entry from
            // ShopDataManager.curIndex, not from the panel.
            GoodsInfoPanel info = (GoodsInfoPanel)RuntimeHelpers.GetUninitializedObject(typeof(GoodsInfoPanel));
            Action buy = () => typeof(GoodsInfoPanel).GetMethod("OnBuy", All).Invoke(info, null);

            // With 9 coins nothing reaches the wire, and after one frame the hint is on the normal
            // layer.
            buy();
            EnginePlayer.Step(0.02f);
            Assert.Empty(sent);
            Assert.True(OnLayer(shown[UIDefine.HintWindow]));
            Assert.Equal("你的猫币不足", HintManager.instance.content);
            Assert.Equal(HintStyle.ConfirmCancel, HintManager.instance.style);
            // Confirm only closes the hint. GetCoinPanel opens from the cancel side.
            HintManager.instance.OnConfirmCallback();
            EnginePlayer.Step(0.02f);
            Assert.False(OnLayer(shown[UIDefine.GetCoinPanel]));
            HintManager.instance.OnCancelCallback(); // the button labelled 赚猫币
            EnginePlayer.Step(0.02f);
            Assert.True(OnLayer(shown[UIDefine.GetCoinPanel]));

            PlayerDataManager.instance.selfData.info.coin = 10;
            buy();
            // At 10 coins the single frame sent decodes to a purchase of shop entry 2.
            Assert.Equal(2, Assert.IsType<MsgBuyItem_CS>(Message(Assert.Single(sent))).shop_id);
        }

        [Fact]
        public void AHintThatAConfirmOrCancelCallbackOpensStaysShown()
        {
            GameObject hint = Screens(UIDefine.HintWindow)[UIDefine.HintWindow];
            // A fresh HintManager, so the hint's content starts empty.
            Fresh(typeof(HintManager));
            HintWindow window = (HintWindow)RuntimeHelpers.GetUninitializedObject(typeof(HintWindow));
            foreach (string press in new[] { "OnConfirm", "OnCancel" })
            {
                // Both callbacks open a second hint, so a close that ran after the callback would
                // hide the hint the callback just opened.
                HintManager.instance.ShowHint("first", HintStyle.ConfirmCancel, () => HintManager.instance.ShowHint("second"), () => HintManager.instance.ShowHint("second"));
                // OnConfirm runs in the first pass and OnCancel in the second, on the same window
                // made without its constructor.
                typeof(HintWindow).GetMethod(press, All).Invoke(window, null);
                EnginePlayer.Step(0.02f);
                Assert.True(OnLayer(hint), press);
                Assert.Equal("second", HintManager.instance.content);
            }
        }

        [Fact]
        public void OnlyADressItemIsWornAndItGoesToItsSlot()
        {
            // Item 2001 has item_type1 1 and 5001 has 2; both have item_type2 2. The test expects
            // only the first to be sent, with dress_part 2 taken from item_type2.
            Table<ItemConfig>("id|item_type1|item_type2\n2001|1|2\n5001|2|2\n");
            List<byte[]> sent = GameServer();

            NetworkPlayerInfo.RequestChangeDress(5001);
            Assert.Empty(sent);
            NetworkPlayerInfo.RequestChangeDress(2001);
            DressInfo dress = Assert.IsType<MsgChangeDress_CS>(Message(Assert.Single(sent))).dress;
            Assert.Equal(2, dress.dress_part);
            Assert.Equal(2001, dress.dress_id);
        }

        [Fact]
        public void KeyCodeOpensTheGmPanelOrTogglesTheDebugPanelUnlessAPauseLongerThanTwoSecondsBreaksIt()
        {
            GameObject gm = Screens(UIDefine.GM)[UIDefine.GM];
            // A fresh GameObject starts active, so the debug code's first toggle hides it.
            GameObject debugUI = new GameObject("KGFDebugGUI");
            // Kept only for this test; it is deactivated at the end so that Camera.main, which
            // skips inactive cameras, does not return it in later tests.
            GameObject camera = new GameObject("Camera", typeof(Camera));
            Fresh(typeof(Lib.Fight.Manager.CameraController));
            Keep(typeof(GameInputManager), RuntimeHelpers.GetUninitializedObject(typeof(GameInputManager))); // no joysticks here
            // GameLogic is made without its constructor, so its tick manager is set by hand.
            Set(Fresh(typeof(GameLogic)), "m_tickManager", Fresh(typeof(TickManager)));
            // Made without its constructor; the fields Update reads are set next by hand.
            Driver driver = (Driver)RuntimeHelpers.GetUninitializedObject(typeof(Driver));
            Set(driver, "mDebugUI", debugUI);
            Set(driver, "mLoadingCanvas", new GameObject("LoadingCanvas"));
            Set(driver, "mCurProgress", 101f);
            // Saved so the static can be put back at the end of the test.
            bool mapLoaded = LoginLoading.isMapDataLoaded;
            LoginLoading.isMapDataLoaded = true;
            ((List<int>)typeof(Driver).GetField("mLastInputNum", All).GetValue(null)).Clear();
            // A frame of the given length, then Driver.Update with a key of GameInputManager.NumKey going down, or none.
            Action<int, float> frame = (digit, seconds) =>
            {
                EnginePlayer.Step(seconds);
                // The key is down for exactly one Update and is released before the next frame.
                if (digit >= 0) Input.HostSetKey(GameInputManager.NumKey[digit], true);
                typeof(Driver).GetMethod("Update", All).Invoke(driver, null);
                if (digit >= 0) Input.HostSetKey(GameInputManager.NumKey[digit], false);
            };
            // Digits pressed the given seconds apart.
            Action<string, float> type = (digits, gap) =>
            {
                // Each character becomes its index into NumKey: for '5', '5' - '0' = 5.
                foreach (char c in digits) frame(c - '0', gap);
            };

            // After "52143" comes a frame of 2.0 s and then the first 0.1 s step, so "99110"
            // starts 2.1 s after the last press and the code does not count.
            type("52143", 0.1f);
            frame(-1, 2.0f); // 2.1 s after the last press
            type("99110", 0.1f);
            EnginePlayer.Step(0.02f);
            Assert.False(OnLayer(gm));
            // The same ten digits with 1.9 s between presses do open the GM panel.
            type("5214399110", 1.9f);
            EnginePlayer.Step(0.02f);
            Assert.True(OnLayer(gm));

            // Five ones, a 2.1 s pause, then five more: not ten in a row, so the debug panel stays
            // shown.
            type("11111", 0.1f);
            frame(-1, 2.0f);
            type("11111", 0.1f);
            Assert.True(debugUI.activeSelf);
            // Ten ones in a row hide the panel; ten more show it again.
            type("1111111111", 0.1f);
            Assert.False(debugUI.activeSelf);
            type("1111111111", 0.1f);
            Assert.True(debugUI.activeSelf);
            LoginLoading.isMapDataLoaded = mapLoaded;
            camera.SetActive(false);
        }

        // ---- the jobs through the whole program (ProgramRun): my info, the shop, the key codes ----

        const string StartPage = "until $L/BgFrame/StartObj 60\nwait 1\n";
        /// <summary>
        /// Path prefixes of screens made from prefabs, which get "(Clone)" in their names, under
        /// the normal UI layer.
        /// </summary>
        const string Shop = "Driver/Canvas/UIComponentNormal/ShopPanel(Clone)/Frame/";
        const string GoodsInfo = "Driver/Canvas/UIComponentNormal/GoodsInfoPanel(Clone)/";
        const string Hint = "Driver/Canvas/UIComponentNormal/HintWindow(Clone)/Bg/";

        [Fact]
        public void MyInfoShowsTheLevelAndWeaponSkillsFromTheServersExpAndBackReturnsToTheStartPage()
        {
            // ProgramRun runs the whole program on a script of clicks, waits and dumps, and
            // collects the screen output and the server's log.
            using (ProgramRun run = new ProgramRun())
            {
                // The editor's lobby has the GM buttons: exp 0 -> 200 on the server.
                string output = run.Play(StartPage + "click $L/BgFrame/AddExp\nwait 1\nclick $L/BgFrame/AddExp\nwait 1\n"
                    + "click $L/BgFrame/StartObj/BtnMyInfo\nwait 0.5\ndump\nclick $L/PlayerInfo/BtnBack\nwait 0.5\ndump", "WindowsEditor");
                // Two AddExp clicks take the server's exp from 0 to 200, and the info screen shows
                // level 2 at 50 %.
                Assert.Contains("exp = 200", run.ServerLog);
                string info = "[screen] " + ProgramRun.Lobby + "/PlayerInfo/Bg/";
                Assert.Contains(info + "LevelItem/Image/Level \"2\"", output);
                Assert.Contains(info + "LevelItem/ProgressItem/Text \"50 %\"", output);
                Assert.Contains(info + "WeaponSkillItem4/WeaponName \"狙击枪\"", output);
                Assert.Contains(info + "WeaponSkillItem4/Skilled/Progress/Text \"0/100\"", output);
                // After the back click, the second dump reaches the start page's BtnMyInfo without
                // naming PlayerInfo on the way, so the info screen is gone.
                Assert.Matches("PlayerInfo/BtnBack[\\s\\S]*\\[input\\] dump\\s+(?:(?!PlayerInfo)[\\s\\S])*BgFrame/StartObj/BtnMyInfo", output);
                Assert.DoesNotContain("[Exception]", output);
            }
        }

        [Fact]
        public void ShopSellsTheCapeForCoinsThenASecondPurchaseLeadsToTheGetCoinPageWhoseLinkIsCopied()
        {
            // 15 coins buy the 10-coin cape and leave 5, too few for the item bought next.
            using (ProgramRun run = new ProgramRun("--coins 15"))
            {
                string goods = "click " + Shop + "ItemContainer/Container/ContentView/GoodsItem(Clone)\nuntil " + GoodsInfo + "Frame 10\nwait 0.5\n";
                string output = run.Play(StartPage + "click $L/BtnShop\nuntil " + Shop + "TabBar 10\nwait 0.5\n" + goods
                    + "click " + GoodsInfo + "Frame/ConfirmItem/ConfirmBtn\nwait 1\ndump\n"
                    + "click " + GoodsInfo + "Frame/ConfirmItem/BtnUse\nwait 1\n" + goods + "dump\nclick " + GoodsInfo + "Bg\n"
                    + "click " + Shop + "TabBar/TabItem(Clone)#2\nwait 0.5\n" + goods + "click " + GoodsInfo + "Frame/ConfirmItem/ConfirmBtn\n"
                    + "until " + Hint + "CancelBtn 10\ndump\nclick " + Hint + "CancelBtn\n"
                    + "until Driver/Canvas/UIComponentNormal/GetCoinPanel(Clone) 10\nwait 0.5\n"
                    + "click Driver/Canvas/UIComponentNormal/GetCoinPanel(Clone)/Frame/MyLink/Button\nclipboard");
                // The cape is bought first and then worn in dress part 2.
                Assert.Matches("bought 2 for 10 coins \\(coins 5\\)[\\s\\S]*dress part 2 = 2001", run.ServerLog);
                Assert.Contains("[screen] " + Shop + "Coin/Text \"5\"", output);
                Assert.Contains("[screen] " + Shop + "ItemContainer/Container/ContentView/GoodsItem(Clone)/HasIt", output);
                Assert.Contains("[screen] " + GoodsInfo + "Frame/ConfirmItem/InUse", output);
                Assert.Contains("[screen] " + Hint + "Text \"你的猫币不足\"", output);
                Assert.Contains("[clipboard] http://share.example/shooting_share/?player_id=10001", output);
                // One purchase only: the second one stops at the client's coin check.
                Assert.Single(Regex.Matches(run.ServerLog, "bought"));
                Assert.DoesNotContain("[Exception]", output);
            }
        }

        [Fact]
        public void GmCodeOpensTheGmPanelWhoseAddMoneyRaisesTheCoinsAndTheDebugCodeHidesAndShowsTheDebugPanel()
        {
            // 15 coins, so the GM panel's AddMoney gives 1015.
            using (ProgramRun run = new ProgramRun("--coins 15"))
            {
                string output = run.Play(StartPage + "click $L/BtnShop\nuntil " + Shop + "TabBar 10\n" + Keys("5214399110")
                    + "until Driver/Canvas/UIComponentNormal/GMView(Clone) 10\nclick Driver/Canvas/UIComponentNormal/GMView(Clone)/AddMoney\n"
                    + "wait 1\ndump\n" + Keys("1111111111") + "until DebugTool/KGFDebugGUI 1\n" + Keys("1111111111")
                    + "until DebugTool/KGFDebugGUI 1");
                Assert.Contains("coin = 1015", run.ServerLog);
                Assert.Contains("[screen] " + Shop + "Coin/Text \"1015\"", output);
                // The first debug code hides KGFDebugGUI, so the first wait times out. The second
                // code shows it again in time, so there is exactly one time-out message.
                Assert.Single(Regex.Matches(output, "not shown in time"));
                Assert.Contains("not shown in time: DebugTool/KGFDebugGUI\n", output.Replace("\r", ""));
                Assert.DoesNotContain("[Exception]", output);
            }
        }

        // The digits on the keypad, one press each, well within the code's 2 s.
        static string Keys(string digits)
        {
            // Each digit takes 0.1 s, so ten digits take 1 s.
            string script = "";
            foreach (char d in digits) script += "key Keypad" + d + " down\nwait 0.05\nkey Keypad" + d + " up\nwait 0.05\n";
            return script;
        }

        // The game server's connection as NetworkSystem holds it, keeping each frame the client sends.
        List<byte[]> GameServer()
        {
            // Fresh singletons for the player's data, hints, shop and network, kept until Dispose.
            Fresh(typeof(PlayerDataManager));
            Fresh(typeof(HintManager));
            Fresh(typeof(ShopDataManager));
            Fresh(Game.GetType("NetworkModule.ResponseCheck", true));
            object net = Fresh(Game.GetType("NetworkModule.NetworkSystem", true));
            Wire wire = new Wire();
            ((System.Collections.IDictionary)net.GetType().GetField("m_dicClient", All).GetValue(net))[2] = wire; // GAME_SERVER
            return wire.sent;
        }

        class Wire : BaseClient
        {
            public readonly List<byte[]> sent = new List<byte[]>();
            /// <summary>
            /// Keeps every frame instead of sending it.
            /// </summary>
            public override void SendMsg(byte[] byteSend) { sent.Add(byteSend); }
        }

        // A frame as the client writes it: [uint id][int length][protobuf body].
        static object Message(byte[] frame)
        {
            // Bytes 0 to 3 hold the message id, which MessageType turns into a type; bytes 4 to 7
            // hold the body's length. BitConverter reads both in the machine's byte order.
            Type type = MessageType.GetMsgType(BitConverter.ToUInt32(frame, 0));
            // protobuf-net reads exactly that many bytes, starting at offset 8.
            return Serializer.NonGeneric.Deserialize(type, new MemoryStream(frame, 8, BitConverter.ToInt32(frame, 4)));
        }

        // UIManager on a canvas of its layers, with a plain object for each of these screens.
        Dictionary<int, GameObject> Screens(params int[] ids)
        {
            GameObject canvas = new GameObject("Canvas");
            // The three layers UIManager.Init looks for under the canvas.
            foreach (string layer in new[] { "UIComponent", "UIComponentNormal", "UIComponentHint" })
                new GameObject(layer).transform.SetParent(canvas.transform);
            UIManager ui = (UIManager)Fresh(typeof(UIManager));
            ui.Init(canvas);
            Dictionary<int, GameObject> shown = new Dictionary<int, GameObject>();
            IDictionary<int, IXMDisplayData> normal = (IDictionary<int, IXMDisplayData>)typeof(UIManager).GetField("mNormalUIDic", All).GetValue(ui);
            foreach (int id in ids)
            {
                // Each screen is a plain object with a RectTransform, stored under its id in
                // UIManager's mNormalUIDic, so a test can see whether UIManager moved it under a
                // layer and activated it.
                shown[id] = new GameObject("Screen" + id, typeof(RectTransform));
                normal[id] = new XMUIComponent(shown[id]);
            }
            return shown;
        }

        // Shown by UIManager.AddNormalUI.
        static bool OnLayer(GameObject screen)
        {
            // It must be active and parented to the UIComponentNormal layer.
            return screen.activeInHierarchy && screen.transform.parent != null && screen.transform.parent.name == "UIComponentNormal";
        }

        object Fresh(Type t)
        {
            // Also runs private constructors.
            object o = Activator.CreateInstance(t, true);
            Keep(t, o);
            return o;
        }

        // Puts o in Singleton<T>.instance until the test ends.
        void Keep(Type t, object o)
        {
            mSingletons.Add(new[] { t, Swap(t, o) });
        }

        static object Swap(Type t, object o)
        {
            // Each closed Singleton<T> has its own static m_instance, found through the generic
            // type made for t.
            FieldInfo f = typeof(Singleton<>).MakeGenericType(t).GetField("m_instance", All);
            object old = f.GetValue(null);
            f.SetValue(null, o);
            return old;
        }

        /// <summary>
        /// Reads the field from the object's runtime type.
        /// </summary>
        static void Set(object target, string field, object value) { target.GetType().GetField(field, All).SetValue(target, value); }

        static void Table<T>(string text) where T : IConfig, new()
        {
            // Parses the text with the game's parser and stores it under the type's full name,
            // replacing any table of that type.
            Tables()[typeof(T).ToString()] = ConfigUtils.GetConfigDic<T>(text);
        }

        static Dictionary<string, Dictionary<int, IConfig>> Tables()
        {
            // The static dictionary itself, not a copy, so writes here change what the game reads.
            return (Dictionary<string, Dictionary<int, IConfig>>)typeof(ConfigManager).GetField("m_configDic", All).GetValue(null);
        }
    }
}
