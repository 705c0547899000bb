/*
 * Tests the UI layer by building the files the screens load and then stepping frames through
 * EnginePlayer. LoadResources writes zip bundles named by their md5 into a fresh cache folder,
 * together with an XML map of them. It clears the static caches that earlier tests filled, loads
 * the map and then the config bundle. The tests then drive UIManager's layers, XMComponent's child
 * order, the kill-hint queue and the layout arithmetic. Between calls they step frames so that
 * asynchronous loads and timed hints can finish before anything is asserted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Game;
using lib.config;
using lib.resource;
using lib.singleton;
using Lib.Define;
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component;
using WELDAREX.UI.Component.Data;
using WELDAREX.UI.Component.Data.UI;
using Xunit;

namespace Tests
{
    public class UiTests
    {
        // The UI table (5) and the views it names, as the CDN ships them: the config bundle
        // "ResourceNormal/cfg" and one bundle for each view.
        const string IndexTable = "id|ConfigIndex|localPos|netPos\n1|ResourcePos|cfg/ConfigIndexConfig|\n5|UI|cfg/UIConfig|\n";
        /// <summary>
        /// Rows are id|prefab; each prefab path is bundled under ResourceNormal/ with a .prefab
        /// suffix by LoadResources.
        /// </summary>
        const string UiTable = "id|prefab\n7|UI/GMView\n9|UI/LostFocus\n";
        /// <summary>
        /// Entries alternate between a view path and the text written as that prefab's file
        /// content; LoadResources reads them two at a time, so the array length must stay even.
        /// </summary>
        static readonly string[] Views =
        {
            "UI/GMView", "AddExp: Button\nAddMoney: Button\nCloseBtn: Button",
            "UI/LostFocus", ": Image, Button",
            "UI/HintText", "Text: Text",
        };

        [Fact]
        public void UIManagerKeepsOneScreenPerIdAndLayerAndOneMainScreen()
        {
            LoadResources();
            // The three layer objects hang directly under the canvas, and main and normal are
            // fetched afterwards so the test can count what UIManager put under each layer.
            GameObject canvas = new GameObject("Canvas");
            foreach (string layer in new[] { "UIComponent", "UIComponentNormal", "UIComponentHint" })
                new GameObject(layer).transform.SetParent(canvas.transform);
            Transform main = canvas.transform.FindChild("UIComponent");
            Transform normal = canvas.transform.FindChild("UIComponentNormal");
            UIManager ui = UIManager.instance;
            ui.Init(canvas);

            ui.ShowMainUI(UIDefine.LostFocus);
            // Ten frames of 0.02 s give the asynchronous bundle load time to finish before the new
            // child is counted.
            Frames(10);
            GameObject lostFocus = Assert.Single(Children(main)).gameObject;
            ui.ShowMainUI(UIDefine.GM);
            Frames(10);
            // Main now holds two children; the GM screen is whichever one is not lostFocus, and
            // Single throws if that is not exactly one.
            GameObject gm = Children(main).Single(t => t.gameObject != lostFocus).gameObject;
            Assert.NotNull(gm.transform.FindChild("CloseBtn"));
            Assert.False(lostFocus.activeSelf);
            Assert.True(gm.activeSelf);

            ui.ShowMainUI(UIDefine.LostFocus); // the cached screen comes back; the other one goes
            // Two frames are enough here because the screen is already instantiated and no bundle
            // is loaded.
            Frames(2);
            Assert.Equal(2, main.childCount);
            Assert.True(lostFocus.activeSelf);
            Assert.False(gm.activeSelf);

            ui.AddNormalUI(UIDefine.GM); // the same id on another layer is another instance
            Frames(10);
            GameObject gmNormal = Assert.Single(Children(normal)).gameObject;
            Assert.NotSame(gm, gmNormal);
            Assert.False(gm.activeSelf);
            gmNormal.transform.FindChild("CloseBtn").GetComponent<Button>().Press(); // RemoveNormalUI(GM)
            Frames(2);
            Assert.False(gmNormal.activeSelf);
            ui.AddNormalUI(UIDefine.GM);
            Frames(2);
            // Same proves the hidden instance is reused rather than rebuilt, and lostFocus staying
            // active shows that the normal layer leaves the main screen alone.
            Assert.Same(gmNormal, Assert.Single(Children(normal)).gameObject);
            Assert.True(gmNormal.activeSelf);
            Assert.True(lostFocus.activeSelf);
        }

        [Fact]
        public void XMComponentDrawsChildrenInListOrderAndHidesRemovedOnes()
        {
            XMComponent layer = new XMComponent(new GameObject("Layer"));
            XMUIComponent a = Box("A", 10, 10), b = Box("B", 10, 10), c = Box("C", 10, 10);
            layer.AddChild(a);
            layer.AddChild(c);
            layer.AddChildBefore(c, b);
            layer.AddChild(a); // already there: ignored
            layer.Display();
            // A and C are appended, then B is inserted before C, so the list and the sibling order
            // read ABC.
            Assert.Equal("ABC", Names(layer.gameObject.transform));

            layer.RemoveChild(a);
            layer.AddChild(a); // now last in the list, so drawn on top
            layer.Display();
            Assert.Equal("BCA", Names(layer.gameObject.transform));

            layer.RemoveChild(b);
            layer.Display();
            // One frame is stepped before B's active state is read.
            Frames(1);
            Assert.False(b.gameObject.activeSelf);
            Assert.True(a.gameObject.activeSelf && c.gameObject.activeSelf);
            layer.AddChild(b);
            layer.Display();
            Assert.True(b.gameObject.activeSelf);
            // Re-adding B appends it after C and A, giving CAB.
            Assert.Equal("CAB", Names(layer.gameObject.transform));
        }

        [Fact]
        public void KillHintsComeOnScreenInTheOrderTheyWereAddedTwoAtATime()
        {
            LoadResources();
            HintTextSequence kills = GameDataManager.instance.sequenceKill;
            // The queue belongs to the GameDataManager singleton, so it is emptied first to keep
            // hints from earlier tests out; the null check confirms it is empty.
            GameDataManager.instance.Clear();
            Assert.Null(kills.GetNextHintText());
            kills.AddHintText("first");
            kills.AddHintText("second");
            kills.AddHintText("third");

            // GameUI updates its HintSequence on the kill queue every frame.
            GameObject container = new GameObject("HintTextContainer", typeof(RectTransform));
            HintSequence hints = new HintSequence(container, kills);
            // 25 frames at 0.02 s make 0.5 s of updates.
            for (int i = 0; i < 25; i++)
            {
                hints.Update();
                Frames(1);
            }
            // The older line has moved up; the third waits until a line leaves.
            string[] shown = Children(container.transform)
                .OrderByDescending(t => t.GetComponent<RectTransform>().anchoredPosition.y)
                .Select(t => t.FindChild("Text").GetComponent<Text>().text).ToArray();
            // Children are sorted top to bottom by y, so the older line comes first.
            Assert.Equal(new[] { "first", "second" }, shown);
            // One hint, "third", is still waiting in the queue.
            Assert.Equal(1, kills.nextHintCount);

            GameDataManager.instance.Clear();
            // Clear also drops hints that are queued but not yet shown.
            Assert.Null(kills.GetNextHintText());
        }

        [Fact]
        public void LayoutPlacesChildrenInAColumnOrARowAsItsDirectionSays()
        {
            // The rank bar's column (RankBar) and the shop's tab row (ShopPanel), with a gap of 5.
            XMUIComponent column = Laid(XMAlignDirect.verticle, out XMUIComponent top, out XMUIComponent below);
            Assert.Equal(new Vector2(0, 0), top.position);
            // Vertically the second child starts below the first child's height plus the gap: -(20
            // + 5) = -25.
            Assert.Equal(new Vector2(0, -25), below.position);
            // The height counts a gap after every child: 20 + 5 + 10 + 5 = 40.
            Assert.Equal(new Vector2(100, 40), new Vector2(column.size.width, column.size.height)); // fixed width, height follows the children

            XMUIComponent row = Laid(XMAlignDirect.horizon, out XMUIComponent left, out XMUIComponent right);
            Assert.Equal(new Vector2(0, 0), left.position);
            // Horizontally the second child starts at 40 + 5 = 45, and the width is 40 + 5 + 30 +
            // 5 = 80.
            Assert.Equal(new Vector2(45, 0), right.position);
            Assert.Equal(new Vector2(80, 100), new Vector2(row.size.width, row.size.height)); // width follows the children, fixed height

            // Both sizes follow the children, with padding left 1, top 2, right 3, bottom 4 around them.
            Vector4 padding = new Vector4(1, 2, 3, 4);
            column = Laid(XMAlignDirect.verticle, out top, out below, padding);
            // Left padding moves the first child right by 1, and top padding moves it down, to y =
            // -2.
            Assert.Equal(new Vector2(1, -2), top.position);
            // Width is the widest child plus left and right padding, 1 + 40 + 3 = 44; height adds
            // the padding around the children and their gaps.
            Assert.Equal(new Vector2(1 + 40 + 3, 2 + 20 + 5 + 10 + 5 + 4), new Vector2(column.size.width, column.size.height));
            row = Laid(XMAlignDirect.horizon, out left, out right, padding);
            Assert.Equal(new Vector2(1 + 40 + 5 + 30 + 5 + 3, 2 + 20 + 4), new Vector2(row.size.width, row.size.height));
            // Right or centred on a fixed main axis of 100, the cross axis follows the child and its padding.
            XMUIComponent child = Box("A", 40, 20);
            child.Display();
            foreach (XMAlignType type in new[] { XMAlignType.right, XMAlignType.center })
            {
                // restrictHeight fixes the vertical main axis at 100 while matchChildWidth sizes
                // the cross axis; right and centre alignment both give 44.
                Rect r = XMDisplayLayout.Layout(new List<IXMDisplayData> { child }, new XMAlign { alignType = type, direct = XMAlignDirect.verticle, matchChildWidth = true, restrictHeight = 100, padding = padding });
                Assert.Equal(1 + 40 + 3, r.width);
                r = XMDisplayLayout.Layout(new List<IXMDisplayData> { child }, new XMAlign { alignType = type, direct = XMAlignDirect.horizon, matchChildHeight = true, restrictWidth = 100, padding = padding });
                Assert.Equal(2 + 20 + 4, r.height);
            }
        }

        static XMUIComponent Laid(XMAlignDirect direct, out XMUIComponent first, out XMUIComponent second, Vector4 padding = default(Vector4))
        {
            // A vertical list matches its children's height and a horizontal one their width; any
            // non-zero padding makes it match both.
            XMUIComponent list = new XMUIComponent(new GameObject("List", typeof(RectTransform))); // 100 x 100
            list.SetAlign(new XMAlign
            {
                alignType = XMAlignType.left,
                direct = direct,
                matchChildWidth = direct == XMAlignDirect.horizon || padding != Vector4.zero,
                matchChildHeight = direct == XMAlignDirect.verticle || padding != Vector4.zero,
                padding = padding,
                space = new Vector2(5, 5),
            });
            // The out parameters are assigned inline so the caller can check where each child was
            // placed.
            list.AddChild(first = Box("First", 40, 20));
            list.AddChild(second = Box("Second", 30, 10));
            list.Display();
            return list;
        }

        // A container of a fixed size on an existing object, as the screens nest them.
        static XMUIComponent Box(string name, float width, float height)
        {
            // With both match flags off, the box keeps the sizeDelta set here.
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            XMUIComponent box = new XMUIComponent(go);
            box.SetAlign(new XMAlign { matchChildWidth = false, matchChildHeight = false });
            return box;
        }

        // What LoginLoading leaves behind, built as the game builds it: the resource map and the bundles
        // in the cache folder, the map loaded, the config bundle set as style and default config.
        static void LoadResources()
        {
            // Each call uses a new GUID folder, so bundle files written by earlier tests are not
            // seen.
            EnginePlayer.Configure(Path.Combine(Path.GetTempPath(), "tui-" + Guid.NewGuid().ToString("N")), RuntimePlatform.WindowsPlayer, "");
            ResPath.LoadFromResource = false;
            ResPath.LocalPath = Application.temporaryCachePath;
            VersionDefine.ResourceXmlName = "AssetsVersion";
            // Forget what earlier tests loaded: the map, the parsed tables, the cached loaders and screens.
            typeof(ResourceManager).GetField("mAssetsVersion", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            ((IDictionary)typeof(ConfigManager).GetField("m_configDic", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            // Reset clears each singleton's static instance field, so their caches of loaders and
            // screens from earlier tests go too.
            Reset<ResourceManager>();
            Reset<LoaderManager>();
            Reset<UIManager>();

            StringBuilder items = new StringBuilder();
            // The config bundle holds both tables and also gets a map item under its folder name,
            // which is the path loaded below.
            Bundle(items, "ResourceNormal/cfg", "ResourceNormal/cfg/ConfigIndexConfig.txt", IndexTable, "ResourceNormal/cfg/UIConfig.txt", UiTable);
            for (int i = 0; i < Views.Length; i += 2)
                Bundle(items, null, "ResourceNormal/" + Views[i] + ".prefab", Views[i + 1]);
            // The map is written under ResourceXmlName in the cache folder, after every bundle
            // file exists.
            File.WriteAllText(Path.Combine(ResPath.LocalPath, VersionDefine.ResourceXmlName), "<AssetBundleMap><list>" + items + "</list></AssetBundleMap>");

            bool loaded = false;
            // The cfg bundle can only be loaded once the map is in, so the second load is started
            // from the first one's callback.
            ResourceManager.instance.LoadAssetsVersion(() =>
                LoaderManager.instance.Load("ResourceNormal/cfg", typeof(TextAsset), loader =>
                {
                    ResourceManager.instance.SetStyleConfig(loader);
                    ResourceManager.instance.SetDefaultConfig(loader);
                    loaded = true;
                }));
            // Up to 20 frames are stepped for the chained loads; the assert fails the test if they
            // did not finish.
            for (int i = 0; i < 20 && !loaded; i++) Frames(1);
            Assert.True(loaded);
        }

        // One zip, in the cache by its md5; one map item for each file (and for the folder, if named).
        static void Bundle(StringBuilder items, string folder, params string[] pathAndText)
        {
            MemoryStream zip = new MemoryStream();
            // leaveOpen keeps the MemoryStream usable; disposing the archive writes the zip's
            // central directory, so ToArray must come after the using block.
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                for (int i = 0; i < pathAndText.Length; i += 2)
                {
                    using (StreamWriter w = new StreamWriter(archive.CreateEntry("Assets/" + pathAndText[i]).Open()))
                        w.Write(pathAndText[i + 1]);
                }
            }
            byte[] bytes = zip.ToArray();
            // The lowercase hex md5 is both the cache file name and the map's md5 value.
            string md5 = Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant();
            File.WriteAllBytes(Path.Combine(ResPath.LocalPath, md5), bytes);
            // Even-indexed arguments are paths; each one, plus the folder when given, gets its own
            // map item pointing at the same zip.
            var paths = Enumerable.Range(0, pathAndText.Length / 2).Select(i => pathAndText[2 * i]).ToList();
            if (folder != null) paths.Add(folder);
            foreach (string path in paths)
                items.Append("<AssetBundleItem><name>").Append(path).Append("</name><assetsPath>Assets/").Append(path)
                    .Append("</assetsPath><resPath>").Append(path).Append("</resPath><md5>").Append(md5)
                    .Append("</md5><size>").Append(bytes.Length).Append("</size><dependencies /></AssetBundleItem>");
        }

        static void Reset<T>() where T : Singleton<T>, new()
        {
            // m_instance is the private static field of Singleton<T>; setting it to null drops the
            // current instance.
            typeof(Singleton<T>).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        static void Frames(int count)
        {
            // Each step advances 0.02 s.
            for (int i = 0; i < count; i++) EnginePlayer.Step(0.02f);
        }

        static Transform[] Children(Transform t)
        {
            // Children are taken in sibling order, which is drawing order.
            return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
        }

        static string Names(Transform t)
        {
            // Concatenates child names in sibling order, for example "ABC".
            return string.Concat(Children(t).Select(c => c.name));
        }
    }
}
