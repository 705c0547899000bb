// Engine stand-in (UnityEngine): AssetBundle in the stand-in's own format: a zip whose entries are the
// assets, named by their path. Text files give a TextAsset, a .prefab gives a view (see PrefabReader),
// images, sounds and materials give blank objects. Resources reads the same kinds of files from
// <dataPath>/Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> mEntries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> mLoaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Reads a zip here, not Unity's bundle format, so a real Unity bundle fails to open and
        /// gives null after the logged error.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            if (binary == null) return null;
            try
            {
                AssetBundle bundle = new AssetBundle();
                using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        MemoryStream m = new MemoryStream();
                        using (Stream s = e.Open()) s.CopyTo(m);
                        bundle.mEntries[e.FullName] = m.ToArray();
                    }
                }
                return bundle;
            }
            catch (InvalidDataException)
            {
                Debug.LogError("The AssetBundle can't be loaded: it is not in the bundle format");
                return null;
            }
        }

        public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null; }

        // The older name of LoadFromFile.
        public static AssetBundle CreateFromFile(string path) { return LoadFromFile(path); }

        // An asset is named by its whole path, or by its file name with or without the extension.
        string Resolve(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (mEntries.ContainsKey(name)) return name;
            foreach (string key in mEntries.Keys)
            {
                string file = Path.GetFileName(key);
                if (string.Equals(file, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileNameWithoutExtension(key), name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(key.Substring(0, key.Length - Path.GetExtension(key).Length), name, StringComparison.OrdinalIgnoreCase))
                {
                    return key;
                }
            }
            return null;
        }

        public Object LoadAsset(string name) { return LoadAsset(name, null); }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        public Object LoadAsset(string name, Type type)
        {
            string key = Resolve(name);
            if (key == null) return null;
            string cacheKey = key + "|" + (type != null ? type.Name : "");
            Object o;
            if (!mLoaded.TryGetValue(cacheKey, out o) || !o)
            {
                o = AssetReader.Read(key, mEntries[key], type);
                if (o != null) mLoaded[cacheKey] = o;
            }
            return o;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in mLoaded.Values) DestroyImmediate(o);
            }
            mLoaded.Clear();
            mEntries.Clear();
        }
    }

    public sealed class AssetBundleManifest : Object
    {
        /// <summary>
        /// Always empty in this stub, unlike Unity, which lists every bundle the named one depends
        /// on.
        /// </summary>
        public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type type)
        {
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                string key = file + "|" + (type != null ? type.Name : "");
                Object o;
                if (sLoaded.TryGetValue(key, out o) && o) return o;
                o = AssetReader.Read(file, File.ReadAllBytes(file), type);
                if (o != null)
                {
                    sLoaded[key] = o;
                    return o;
                }
            }
            return null;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(sLoaded))
            {
                if (pair.Value == assetToUnload) sLoaded.Remove(pair.Key);
            }
        }

        /// <summary>
        /// Frees nothing here and is already done; Unity unloads assets no longer referenced, over
        /// several frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    // Turns a file's bytes into the asset the caller asks for, by the asked type or else by the file's extension.
    static class AssetReader
    {
        static readonly string[] sImages = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };
        static readonly string[] sSounds = { ".mp3", ".wav", ".ogg" };

        public static Object Read(string path, byte[] bytes, Type type)
        {
            string ext = Path.GetExtension(path).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(path);
            Object o = Make(ext, bytes, type, path);
            if (o != null && !(o is GameObject)) o.name = name;
            return o;
        }

        static Object Make(string ext, byte[] bytes, Type type, string path)
        {
            bool image = Array.IndexOf(sImages, ext) >= 0;
            if (type == null || type == typeof(Object))
            {
                if (ext == ".prefab") type = typeof(GameObject);
                else if (image) type = typeof(Texture2D);
                else if (Array.IndexOf(sSounds, ext) >= 0) type = typeof(AudioClip);
                else if (ext == ".mat") type = typeof(Material);
                else type = typeof(TextAsset);
            }
            if (type == typeof(TextAsset)) return new TextAsset(bytes);
            if (type == typeof(GameObject) && ext == ".prefab") return PrefabReader.Build(Path.GetFileNameWithoutExtension(path), new TextAsset(bytes).text);
            if (image && (type == typeof(Texture2D) || type == typeof(Texture))) return BlankTexture();
            if (image && type == typeof(Sprite))
            {
                Texture2D tex = BlankTexture();
                return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            if (type == typeof(AudioClip)) return new AudioClip();
            if (type == typeof(Material)) return new Material(Shader.Find("Standard"));
            if (type == typeof(Font)) return new Font();
            return null;
        }

        /// <summary>
        /// Every image gives a 4 by 4 texture here, whatever the file's own size, since no pixels
        /// are decoded.
        /// </summary>
        static Texture2D BlankTexture() { return new Texture2D(4, 4); }
    }
}
