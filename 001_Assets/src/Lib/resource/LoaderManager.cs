/*
 * Deduplicates loads: one AssetBundleProxy per URL and one ResLoader per manifest item. Each is
 * taken from the object pool on the first request, and later requests get the same object back
 * with their callback added. Nothing in this class removes entries, so every loader stays cached
 * for the life of the singleton.
 */
using lib.callback;
using lib.singleton;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace lib.resource
{
    public class LoaderManager : Singleton<LoaderManager>
    {
        private Dictionary<string, ResLoader> mLoaderMap = new Dictionary<string, ResLoader>();
        private Dictionary<string, AssetBundleProxy> mAssetBundleMap = new Dictionary<string, AssetBundleProxy>();
        public AssetBundleProxy LoadAssetBundle(string _url, Callback<ResourceProxy> _callback, Type _resType)
        {
            AssetBundleProxy _loader = null;
            if (mAssetBundleMap.ContainsKey(_url))
            {
                _loader = mAssetBundleMap[_url];
                _loader.AddCallback(_callback);
                return _loader;
            }

            _loader = Assets.Lib.Fight.Manager.ObjectPool.GetObject<AssetBundleProxy>();
            _loader.Load(_url, _callback, _resType);
            this.mAssetBundleMap.Add(_url, _loader);
            return _loader;
        }

        public void ReleaseAssetBundle(AssetBundleProxy _assetBundleProxy)
        {
        }

        public ResLoader Load(string _url, Type _type, Callback<ResLoader> _callback)
        {
            ResLoader _loader;
            lib.resource.Data.AssetBundleItem assetBundleItem = ResourceManager.instance.GetAssetBundleItem(_url);
            // Keying by the manifest item's md5 makes different URLs that ResourceManager maps to
            // the same item share one ResLoader. URLs with no manifest item are keyed by the URL
            // itself.
            string mapKey = _url;
            if (assetBundleItem != null) {
                mapKey = assetBundleItem.md5;
            }
            if (this.mLoaderMap.ContainsKey(mapKey))
            {
                _loader = this.mLoaderMap[mapKey];
                _loader.AddCallback(_callback);
                return _loader;
            }
            
            _loader = Assets.Lib.Fight.Manager.ObjectPool.GetObject<ResLoader>();
            _loader.Load(_url, _type, _callback, false);
            this.mLoaderMap.Add(mapKey, _loader);
            return _loader;
        }
    }
}
