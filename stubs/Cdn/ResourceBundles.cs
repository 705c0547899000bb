// Stand-in for the game's CDN: makes the resource map and the bundles from the project's data folder
// (001_Assets/ResourceNormal): a bundle for each file and one for each folder. A bundle is the engine
// stand-in's format: a zip whose entries are files named by their asset path
// "Assets/ResourceNormal/<path>". Each bundle is one AssetBundleItem of the map, found by that asset path
// and by its resPath "ResourceNormal/<path>" (a folder's: "ResourceNormal/<folder>").
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Cdn
{
    public static class ResourceBundles
    {
        // The files to serve: the bundles by md5, the map under its own name and as "AssetsVersion", and
        // "version" naming the map.
        public static Dictionary<string, byte[]> Build(string resFolder)
        {
            Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
            string root = Path.GetFullPath(resFolder);
            string top = Path.GetFileName(root.TrimEnd('/'));
            StringBuilder items = new StringBuilder();
            List<string> dirs = new List<string>(Directory.GetDirectories(root, "*", SearchOption.AllDirectories));
            dirs.Add(root);
            dirs.Sort(StringComparer.Ordinal);
            foreach (string dir in dirs)
            {
                string[] inDir = Directory.GetFiles(dir);
                Array.Sort(inDir, StringComparer.Ordinal);
                if (inDir.Length == 0) continue;
                string rel = Path.GetRelativePath(root, dir).Replace('\\', '/');
                // The folder's bundle holds all its files ("ResourceNormal/cfg" names the config bundle).
                Item(items, files, root, top, top + (rel == "." ? "" : "/" + rel), inDir);
                // Each file is a bundle of its own too: the game shares one loader for one md5, and
                // reads from it the asset named by the first request.
                foreach (string f in inDir)
                {
                    Item(items, files, root, top, top + "/" + Path.GetRelativePath(root, f).Replace('\\', '/'), new[] { f });
                }
            }
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><AssetBundleMap><resStyle>" + Esc(top) + "</resStyle><version>1</version><list>"
                + items + "</list></AssetBundleMap>";
            byte[] map = Encoding.UTF8.GetBytes(xml);
            string mapName = "AssetBundleMap_" + Program.Md5(map).Substring(0, 12) + ".xml";
            files[mapName] = map;
            files["AssetsVersion"] = map;
            files["version"] = Encoding.UTF8.GetBytes(mapName);
            return files;
        }

        static void Item(StringBuilder items, Dictionary<string, byte[]> files, string root, string top, string path, string[] content)
        {
            byte[] zip = Zip(root, top, content);
            string md5 = Program.Md5(zip);
            files[md5] = zip;
            items.Append("<AssetBundleItem><name>").Append(Esc(path.ToLowerInvariant())).Append("</name><assetsPath>Assets/")
                .Append(Esc(path)).Append("</assetsPath><resPath>").Append(Esc(path)).Append("</resPath><md5>")
                .Append(md5).Append("</md5><size>").Append(zip.Length).Append("</size><dependencies /></AssetBundleItem>");
        }

        static string Esc(string s) { return System.Security.SecurityElement.Escape(s); }

        static byte[] Zip(string root, string top, string[] inDir)
        {
            MemoryStream m = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(m, ZipArchiveMode.Create, true))
            {
                foreach (string f in inDir)
                {
                    ZipArchiveEntry e = zip.CreateEntry("Assets/" + top + "/" + Path.GetRelativePath(root, f).Replace('\\', '/'));
                    e.LastWriteTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
                    using (Stream s = e.Open())
                    {
                        byte[] data = File.ReadAllBytes(f);
                        s.Write(data, 0, data.Length);
                    }
                }
            }
            return m.ToArray();
        }
    }
}
