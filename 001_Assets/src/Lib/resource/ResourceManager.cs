/*
 * Central singleton for resource lookups. It keeps one pooled proxy per URL for each resource
 * type, so repeated requests share a single load. It holds the asset bundle manifest
 * (AssetBundleMap) that LoadAssetsVersion loads and that ResLoader and the proxies query for md5
 * names, asset paths and dependencies. It resolves names to the style path or the default path,
 * and it reads config text from the style config bundle with a fallback to the default config
 * bundle. In bundle mode, LoadAssetsVersion, SetStyleConfig, SetDefaultConfig and
 * SetStreamingFileMap need to run before the lookups that depend on them can succeed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Assets.Lib.Fight.Manager;
using lib.callback;
using lib.config;
using lib.exportConfig;
using lib.resource.Data;
using lib.singleton;
using Lib.Define;
using UnityEngine;

namespace lib.resource
{
    public class ResourceManager : Singleton<ResourceManager>
    {
        /// <summary>
        /// Static, so one manifest is shared; until it is loaded, GetAssetBundleItem and
        /// GetDependencies return null and IsStreamingAssetsExists returns false for everything
        /// except the manifest file itself.
        /// </summary>
        private static AssetBundleMap mAssetsVersion;
        private Dictionary<string, Assets.Lib.resource.ResourceItem.ResourceItemText> mResourceTextDic =
            new Dictionary<string, Assets.Lib.resource.ResourceItem.ResourceItemText>();

        private Dictionary<string, Assets.Lib.resource.ResourceItem.ResourceItemSprite> mResourceSpriteDic =
            new Dictionary<string, Assets.Lib.resource.ResourceItem.ResourceItemSprite>();

        /// <summary>
        /// Proxy caches keyed by request URL; entries come from ObjectPool and this class never
        /// removes them.
        /// </summary>
        private Dictionary<string, PrefabProxy> mPrefabDic =
           new Dictionary<string, PrefabProxy>();
        private Dictionary<string, BulletProxy> mBulletDic =
            new Dictionary<string, BulletProxy>();
        private Dictionary<string, TextureProxy> mTextureDic =
            new Dictionary<string, TextureProxy>();
        private Dictionary<string, SpriteProxy> mSpriteDic =
            new Dictionary<string, SpriteProxy>();
        private Dictionary<string, SoundProxy> mSoundDic =
            new Dictionary<string, SoundProxy>();
        private Dictionary<string, MaterialProxy> mMaterialDic =
          new Dictionary<string, MaterialProxy>();

        private ResLoader mStyleConfig;
        private ResLoader mDefaultConfig;

        private Sprite defaultImg;

        /// <summary>
        /// Names of files present in StreamingAssets; ResLoader loads from there only for names
        /// found in this map.
        /// </summary>
        private Dictionary<string, bool> mStreamingAssetFileMap = new Dictionary<string, bool>();
        
        #region Bullet

        public BulletProxy LoadBulletPrefab(string _url, Callback<ResourceProxy> _callback)
        {
            BulletProxy result = null;
            if (!mBulletDic.ContainsKey(_url))
            {
                mBulletDic.Add(_url, ObjectPool.GetObject<BulletProxy>());
            }
            // The same proxy is returned for a repeated URL, and Load runs on every call; for the
            // proxy types whose Load is shown, a call made after the start only adds the callback.
            result = mBulletDic[_url];
            result.Load(_url, _callback, typeof(GameObject));
            return result;
        }
        #endregion

        #region
        public SoundProxy LoadSound(string _url, Callback<ResourceProxy> _callback)
        {
            SoundProxy result = null;
            if (!mSoundDic.ContainsKey(_url))
            {
                mSoundDic.Add(_url, ObjectPool.GetObject<SoundProxy>());
            }
            result = mSoundDic[_url];
            result.Load(_url, _callback, typeof(UnityEngine.AudioClip));
            return result;
        }
        #endregion

        #region Prefab
        public PrefabProxy GetResourceForPrefab(string _url, Callback<ResourceProxy> _callback)
        {
            if (!mPrefabDic.ContainsKey(_url))
            {
                mPrefabDic.Add(_url, ObjectPool.GetObject<PrefabProxy>());
            }
            mPrefabDic[_url].Load(_url, _callback, typeof(GameObject));
            return mPrefabDic[_url];
        }
        #endregion

        #region Material
        public void GetResourceForMaterial(string _url, Callback<ResourceProxy> _callback)
        {
            if (!mMaterialDic.ContainsKey(_url))
            {
                mMaterialDic.Add(_url, ObjectPool.GetObject<MaterialProxy>());
            }
            mMaterialDic[_url].Load(_url, _callback, typeof(UnityEngine.Material));
        }
        #endregion

        #region Sprite
        public void GetResourceForSprite(string _spriteName, Callback<ResourceProxy> _callback)
        {
            // Sprite proxies are keyed by the full "LocalResource/Sprite/" path, while spriteKey
            // keeps the bare name.
            string _spritePath = "LocalResource/Sprite/" + _spriteName;
            
            if (!mSpriteDic.ContainsKey(_spritePath))
            {
                mSpriteDic.Add(_spritePath, ObjectPool.GetObject<SpriteProxy>());
            }
            // spriteKey is rewritten on every request, before Load, even when the proxy already
            // exists.
            mSpriteDic[_spritePath].spriteKey = _spriteName;
            mSpriteDic[_spritePath].Load(_spritePath, _callback, typeof(UnityEngine.Sprite));
        }
        #endregion

        #region Texture
        public void GetResourceForTexture(string _textureName, Callback<ResourceProxy> _callback)
        {            
            // Textures are keyed by the name exactly as given; ResourceItemSprite, for example,
            // passes "LocalResource/Image/" + name.
            if (!mTextureDic.ContainsKey(_textureName))
            {
                mTextureDic.Add(_textureName, ObjectPool.GetObject<TextureProxy>());
            }
            mTextureDic[_textureName].Load(_textureName, _callback, typeof(UnityEngine.Texture2D));
        }
        #endregion

        #region Text
        public void GetResourceForText(string _textPath, Callback<ResourceProxy> _callback)
        {
            // Text requests are not cached here: the style path or the default path is resolved
            // and passed straight to LoaderManager.
            string path = ResourceManager.instance.GetResourcePath(_textPath);
            LoaderManager.instance.LoadAssetBundle(path, _callback, typeof(TextAsset));
        }
        #endregion

        #region Config

        public string GetResForConfig(int _configIndex)
        {
            // Index 1 maps to the fixed path of the index config itself; every other index is
            // looked up in that config to find its localPos.
            if (LocalDefine.RESOURCE_POS_CONFIG == _configIndex)
            {
                return GetResForConfig(LocalDefine.RESOURCE_POS_CONFIG_POSITION);
            }
            else
            {
                var configIndexConfig =
                    ConfigManager.instance.GetConfigByKey<ConfigIndexConfig>(ConfigIndex.ResourcePos,
                        _configIndex);
                if (null != configIndexConfig)
                {
                    return GetResForConfig(configIndexConfig.localPos);
                }
            }
            // Null here means the index had no ConfigIndexConfig entry; a known index that fails
            // to load yields the empty string instead.
            return null;
        }

        public string GetResForConfig(string _position)
        {
            // Example: "cfg/ConfigIndexConfig" becomes "cfg/ConfigIndexConfig.txt", which
            // GetResourcePath turns into "ResourceMagic/cfg/ConfigIndexConfig.txt" if that exists,
            // else "ResourceNormal/cfg/ConfigIndexConfig.txt".
            _position += ".txt";
            if (null != mStyleConfig)
            {
                string path = GetResourcePath(_position);
                var assetBundleItem = ResourceManager.instance.GetAssetBundleItem(path);
                if (null != assetBundleItem)
                {
                    // The manifest's assetsPath names the TextAsset inside the style config
                    // bundle; if that lookup misses, the default config bundle is tried with the
                    // same name, so mDefaultConfig must be set by then.
                    TextAsset _text = mStyleConfig.GetTextAsset(assetBundleItem.assetsPath);
                    if (null != _text)
                    {
                        return _text.text;
                    }

                    _text = mDefaultConfig.GetTextAsset(assetBundleItem.assetsPath);
                    if (null != _text)
                    {
                        return _text.text;
                    }
                    else
                    {
                        Debug.Log("GetConfigError:" + assetBundleItem.assetsPath);
                    }
                }
            }
            // Any miss returns the empty string: no style bundle, no manifest entry, or the text
            // is absent from both bundles.
            return string.Empty;
        }

        public void SetStyleConfig(ResLoader _resLoader)
        {
            mStyleConfig = _resLoader;
        }

        public void SetDefaultConfig(ResLoader _resLoader)
        {
            mDefaultConfig = _resLoader;
        }

        public T GetXmlItem<T>(string _location)
        {
            // A null or empty location, missing text or a failed deserialization all give
            // default(T), which is null for reference types.
            if (!string.IsNullOrEmpty(_location))
            {
                string _result = GetResForConfig(_location);
                if (string.IsNullOrEmpty(_result))
                {
                    return default(T);
                }

                StringReader stream = new StringReader(_result);
                try
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // With no XmlResolver, the reader does not fetch external DTDs or entities
                    // that the config text refers to.
                    settings.XmlResolver = null;
                    XmlSerializer xml = new XmlSerializer(typeof(T));
                    T stObject = (T)xml.Deserialize(XmlReader.Create(stream, settings));
                    return stObject;
                }
                catch (Exception e)
                {
                    Debug.LogError("序列化" + _location + " 为" + typeof(T) + "出错:\n" + e.ToString());
                }
            }
            return default(T);
        }
        #endregion

        public Sprite GetDefaultSprite()
        {
            // Loaded from Resources only once it succeeds; while the load returns null, each call
            // tries again.
            if (null == defaultImg)
            {
                defaultImg = Resources.Load<UnityEngine.Sprite>("defaultImg");
            }
            return defaultImg;
        }

        /// <summary>
        /// Tries the style path first and the default path only when Resources.Load returns null.
        /// </summary>
        private T LoadFromResource<T>(string _pos)
            where T : UnityEngine.Object
        {
            string _localPath = ResPath.GetLocalResourcePath(_pos);
            T _obj = Resources.Load<T>(_localPath);
            if (null == _obj)
            {
                string _defaultPath = ResPath.GetLocalResourceDefaultPath(_pos);
                _obj = Resources.Load<T>(_defaultPath);
            }
            return _obj;
        }

        /// <summary>
        /// Replaces the whole map; passing null makes IsExistsStreamingFile return false for every
        /// name.
        /// </summary>
        public void SetStreamingFileMap(Dictionary<string, bool> _map)
        {
            this.mStreamingAssetFileMap = _map;
        }

        public void LoadAssetsVersion(Callback _onLoadMainFestEnd)
        {
            string resourceName = VersionDefine.ResourceXmlName;
            // Resources mode has no manifest, so the callback runs at once.
            if (ResPath.LoadFromResource)
            {
                if (null != _onLoadMainFestEnd)
                {
                    _onLoadMainFestEnd();
                }
                return;
            }
            Debug.Log("StartLoadMainfest");
            // The manifest is loaded once per process; later calls just invoke the callback.
            if (null != mAssetsVersion)
            {
                if (null != _onLoadMainFestEnd)
                {
                    _onLoadMainFestEnd();
                }
            }
            else
            {
                // This request runs before the manifest exists, so ResLoader finds no entry and
                // uses the manifest file name as the file name itself.
                ResLoader _resLoader = ObjectPool.GetObject<ResLoader>();
                Callback<ResLoader> _callback = (ResLoader _loader) =>
                {
                    Debug.Log("OnLoadMainfestEnd");
                    string xmlContent = _resLoader.GetWWWText();
                    // The manifest arrives as XML text from the request, is deserialized into
                    // AssetBundleMap, and InitMap runs before any caller is notified.
                    mAssetsVersion =
                        XmlHelper.Deserialize(xmlContent, typeof(Data.AssetBundleMap))
                        as Data.AssetBundleMap;
                    mAssetsVersion.InitMap();
                    if (null != _onLoadMainFestEnd)
                    {
                        _onLoadMainFestEnd();
                    }                    
                };

                _resLoader.Load(resourceName, typeof(AssetBundleManifest), _callback);
            }
        }

        public bool IsExistsStreamingFile(string _fileName)
        {
            if (null == mStreamingAssetFileMap)
            {
                return false;
            }
            else if (mStreamingAssetFileMap.ContainsKey(_fileName))
            {
                return true;
            }
            return false;
        }

        public bool IsStreamingAssetsExists(string _resPath)
        {
            // The manifest file is always treated as present, because it has to be checked before
            // the manifest itself exists.
            if (_resPath == VersionDefine.ResourceXmlName)
            {
                return true;
            }

            if (null != mAssetsVersion)
            {
                return mAssetsVersion.ContainsKey(_resPath);
            }

            return false;
        }

        public bool IsExistsResource(string _resPath)
        {
            if (ResPath.LoadFromResource)
            {
                // In Resources mode, the path is checked exactly as given under
                // Application.dataPath/LocalResources, with no extension added.
                _resPath = ResPath.ResourcePath + "/" + _resPath;
                return File.Exists(_resPath);
            }
            else
            {
                return this.IsStreamingAssetsExists(_resPath);
            }

        }

        public string GetResourcePath(string _resPath)
        {
            // Example: "ui/panel" resolves to "ResourceMagic/ui/panel" when that resource exists,
            // otherwise to "ResourceNormal/ui/panel", whether or not the default exists.
            string path = ResPath.GetLocalResourcePath(_resPath);
            if (!IsExistsResource(path))
            {
                path = ResPath.GetLocalResourceDefaultPath(_resPath);
            }
            return path;
        }

        /// <summary>
        /// 是否存在风格资源文件
        /// </summary>
        public bool HasStyleResource(string _resPath)
        {
            // True only when the style-folder version exists; the default folder is not
            // considered.
            string path = ResPath.GetLocalResourcePath(_resPath);
            if (IsExistsResource(path))
            {
                return true;
            }
            return false;
        }

        public string[] GetDependencies(string _resPath)
        {
            // Returns null until the manifest is loaded, so callers must handle a missing
            // dependency list.
            if (null == mAssetsVersion)
            {
                return null;
            }
            return mAssetsVersion.GetAllDependencies(_resPath);
        }

        public AssetBundleItem GetAssetBundleItem(string _resPath)
        {
            if (null == mAssetsVersion)
            {
                return null;
            }
            return mAssetsVersion.GetAssetBundleItem(_resPath);
        }
    }
}
