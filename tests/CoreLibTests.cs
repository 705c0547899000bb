/*
 * Tests the config and resource layer: pipe-separated tables parsed into id-keyed dictionaries,
 * tables served through ConfigManager, the asset bundle map XML, and the forbidden word list.
 * LoadConfigBundle writes a temp folder holding one zip bundle named by its MD5 and a map XML that
 * lists it. It clears the cached map and tables by reflection, points ResPath and VersionDefine at
 * that folder, and steps the engine until the cfg bundle is installed. xUnit builds a new instance
 * for each test, so the fields snapshot those settings before the test and Dispose puts them back
 * after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using Assets.Lib.config;
using lib.config;
using lib.exportConfig;
using lib.resource;
using lib.resource.Data;
using Lib.Define;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CoreLibTests : IDisposable
    {
        // LoadConfigBundle points these process-wide settings at its own folder; each test puts them back.
        readonly bool mLoadFromResource = ResPath.LoadFromResource;
        readonly string mStreamingPath = ResPath.StreamingPath, mLocalPath = ResPath.LocalPath, mXmlName = VersionDefine.ResourceXmlName;

        public void Dispose()
        {
            ResPath.LoadFromResource = mLoadFromResource;
            ResPath.StreamingPath = mStreamingPath;
            ResPath.LocalPath = mLocalPath;
            VersionDefine.ResourceXmlName = mXmlName;
        }

        [Fact]
        public void ConfigTableRowsAreKeyedByIdBlankLinesSkippedAndARepeatedKeyFails()
        {
            // The header names the fields and each row starts with its id, giving keys 5 and 14.
            // The empty line between the rows yields no entry, and row 14 has one field fewer than
            // the header, so its netPos comes back as an empty string.
            Dictionary<int, IConfig> table = ConfigUtils.GetConfigDic<ConfigIndexConfig>(
                "id|ConfigIndex|localPos|netPos\n5|UI|cfg/UI|net/UI\n\n14|Sound|cfg/Sound\n");
            Assert.Equal(new[] { 5, 14 }, table.Keys);
            ConfigIndexConfig ui = (ConfigIndexConfig)table[5];
            Assert.Equal("UI", ui.ConfigIndex);
            Assert.Equal("cfg/UI", ui.localPos);
            Assert.Equal("net/UI", ui.netPos);
            Assert.Equal("", ((ConfigIndexConfig)table[14]).netPos);

            // Both rows have id 1. The test expects an ArgumentException, the type Dictionary.Add
            // raises on a repeated key, rather than the later row replacing the earlier one.
            Assert.Throws<ArgumentException>(() =>
                ConfigUtils.GetConfigDic<UIConfig>("id|prefab\n1|UI/Login/LoginView4\n1|UI/Game/GameUI\n"));
        }

        [Fact]
        public void ConfigManagerServesATableByItsIndexThroughTheConfigIndexTable()
        {
            // The bundle holds only the index table and the UI table: index row 5 gives
            // ConfigIndex UI the path cfg/UI and an empty netPos.
            LoadConfigBundle("ConfigIndexConfig", "id|ConfigIndex|localPos|netPos\n5|UI|cfg/UI|\n",
                             "UI", "id|prefab\n1|UI/Login/LoginView4\n3|UI/Game/GameUI\n");

            // The UI table holds only ids 1 and 3, so this passes only while UIDefine.Login is 1.
            // Id 99 gives null rather than throwing.
            UIConfig login = ConfigManager.instance.GetConfigByKey<UIConfig>(ConfigIndex.UI, UIDefine.Login);
            Assert.Equal("UI/Login/LoginView4", login.prefab);
            Assert.Null(ConfigManager.instance.GetConfigByKey<UIConfig>(ConfigIndex.UI, 99));
        }

        [Fact]
        public void AssetBundleMapFromTheCdnXmlIsFoundByAssetsPathAndResPath()
        {
            // In three items, the first two can each be found by both of their paths, and the
            // third repeats the first item's assetsPath under a resPath of its own.
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><AssetBundleMap><resStyle>ResourceNormal</resStyle>"
                + "<version>1</version><list>"
                + Item("resourcenormal/cfg", "Assets/ResourceNormal/cfg/UI.txt", "ResourceNormal/cfg/UI.txt", "aa11", 120)
                + Item("resourcenormal/ui", "Assets/ResourceNormal/UI/A.prefab", "ResourceNormal/UI/A.prefab", "bb22", 300)
                + Item("resourcenormal/other", "Assets/ResourceNormal/cfg/UI.txt", "ResourceNormal/Other.txt", "cc33", 5)
                + "</list></AssetBundleMap>";
            AssetBundleMap map = (AssetBundleMap)XmlHelper.Deserialize(xml, typeof(AssetBundleMap));
            map.InitMap();

            Assert.Equal(1, map.version);
            AssetBundleItem ui = map.GetAssetBundleItem("ResourceNormal/cfg/UI.txt");
            Assert.Same(ui, map.GetAssetBundleItem("Assets/ResourceNormal/cfg/UI.txt"));
            Assert.Equal("aa11", ui.md5);
            Assert.Equal(120, ui.size);
            // An item with an empty dependencies element gives an empty collection, while a path
            // that is not in the map gives null, as the last two asserts show.
            Assert.Empty(map.GetAllDependencies("ResourceNormal/UI/A.prefab"));
            // The repeated assetsPath keeps the first item and its resPath never enters the map.
            Assert.False(map.ContainsKey("ResourceNormal/Other.txt"));
            Assert.Null(map.GetAllDependencies("ResourceNormal/Missing.txt"));
            Assert.Null(map.GetAssetBundleItem("ResourceNormal/Missing.txt"));
        }

        [Fact]
        public void ForbiddenWordsFromTheConfigAreFoundInsideANameOnlyOnceRead()
        {
            // Puts the list back to its unread state with one word preloaded. Before ReadComplete
            // is set, the check reports false even for an exact match.
            ForbiddenWord.ReadComplete = false;
            ForbiddenWord.mWordList = new List<string> { "坏蛋" };
            Assert.False(ForbiddenWord.CheckHasForbiddenWord("坏蛋"));

            // The words are separated by the ideographic comma 、, by CRLF and by a bare LF, and
            // one entry holds an inner space. Each of these cases is checked below.
            LoadConfigBundle("Forbidden", "坏蛋、傻 瓜\r\nfuck\r\n混蛋\n");
            ForbiddenWord.ReadConfig();
            // SpinUntil polls ReadComplete for up to 5000 ms and returns false on timeout, which
            // fails the assert before any word is checked.
            Assert.True(SpinWait.SpinUntil(() => ForbiddenWord.ReadComplete, 5000));

            Assert.True(ForbiddenWord.CheckHasForbiddenWord("我是坏蛋啊"));
            Assert.True(ForbiddenWord.CheckHasForbiddenWord("傻瓜"));
            Assert.True(ForbiddenWord.CheckHasForbiddenWord("fuck"));
            Assert.True(ForbiddenWord.CheckHasForbiddenWord("混蛋")); // the last word, ended by a bare line feed
            Assert.False(ForbiddenWord.CheckHasForbiddenWord("好人"));
        }

        /// <summary>
        /// Values are concatenated without escaping, so callers must pass none of the characters
        /// that are special in XML.
        /// </summary>
        static string Item(string name, string assetsPath, string resPath, string md5, int size)
        {
            return "<AssetBundleItem><name>" + name + "</name><assetsPath>" + assetsPath + "</assetsPath><resPath>" + resPath
                + "</resPath><md5>" + md5 + "</md5><size>" + size + "</size><dependencies /></AssetBundleItem>";
        }

        // Lays out cfg tables (name, text, ...) as the CDN stand-in does (one zip bundle named by its md5, and the
        // AssetBundleMap naming it), and loads them the way ResourceUpdate and LoginLoading do: the map through
        // ResourceManager.LoadAssetsVersion, then the "cfg" bundle as the style and default config.
        static void LoadConfigBundle(params string[] tables)
        {
            // Each call gets a fresh folder named by a GUID. The folder is deleted only after the
            // load succeeds, because a failing Assert.True throws before Directory.Delete runs.
            string dir = Path.Combine(Path.GetTempPath(), "tcore-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            MemoryStream zipBytes = new MemoryStream();
            // leaveOpen true keeps zipBytes usable after the archive is disposed. Disposing the
            // archive first writes the central directory, so ToArray returns a complete zip.
            using (ZipArchive zip = new ZipArchive(zipBytes, ZipArchiveMode.Create, true))
            {
                // tables alternates name and text, so an odd count reads past the end at tables[i
                // + 1]. For example ("Forbidden", text) gives the entry
                // Assets/ResourceNormal/cfg/Forbidden.txt.
                for (int i = 0; i < tables.Length; i += 2)
                {
                    using (StreamWriter w = new StreamWriter(zip.CreateEntry("Assets/ResourceNormal/cfg/" + tables[i] + ".txt").Open()))
                        w.Write(tables[i + 1]);
                }
            }
            byte[] bundle = zipBytes.ToArray();
            // The lowercase hex MD5 is used both as the file name in dir and as every item's md5,
            // so the two always agree.
            string md5 = Convert.ToHexString(MD5.HashData(bundle)).ToLowerInvariant();
            File.WriteAllBytes(Path.Combine(dir, md5), bundle);
            // The map gets one item for the cfg folder and one for each table. All of them name
            // the same bundle file and size.
            string items = Item("resourcenormal/cfg", "Assets/ResourceNormal/cfg", "ResourceNormal/cfg", md5, bundle.Length);
            for (int i = 0; i < tables.Length; i += 2)
            {
                string path = "ResourceNormal/cfg/" + tables[i] + ".txt";
                items += Item("resourcenormal/cfg", "Assets/" + path, path, md5, bundle.Length);
            }
            File.WriteAllText(Path.Combine(dir, "map.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><AssetBundleMap><resStyle>"
                + "ResourceNormal</resStyle><version>1</version><list>" + items + "</list></AssetBundleMap>");

            // The map and the parsed tables are process-wide statics: start from none.
            typeof(ResourceManager).GetField("mAssetsVersion", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            ((System.Collections.IDictionary)typeof(ConfigManager).GetField("m_configDic", BindingFlags.NonPublic | BindingFlags.Static)
                .GetValue(null)).Clear();
            ResPath.LoadFromResource = false;
            ResPath.StreamingPath = dir;
            ResPath.LocalPath = dir;
            VersionDefine.ResourceXmlName = "map.xml";
            ResourceManager.instance.SetStreamingFileMap(new Dictionary<string, bool> { { "map.xml", true }, { md5, true } });

            bool loaded = false;
            // The loads chain through callbacks: the map comes first, then the cfg bundle. loaded
            // is set only in the inner callback, after both config setters have run.
            ResourceManager.instance.LoadAssetsVersion(() =>
                LoaderManager.instance.Load(ResourceManager.instance.GetResourcePath("cfg"), typeof(TextAsset), loader =>
                {
                    ResourceManager.instance.SetStyleConfig(loader);
                    ResourceManager.instance.SetDefaultConfig(loader);
                    loaded = true;
                }));
            // The engine gets up to 20 frames of 0.02 s each to finish the chain, and the loop
            // stops as soon as loaded is set.
            for (int i = 0; i < 20 && !loaded; i++) EnginePlayer.Step(0.02f);
            Assert.True(loaded);
            Directory.Delete(dir, true);
        }
    }
}
