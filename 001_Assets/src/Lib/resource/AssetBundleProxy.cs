/*
 * Loads an asset bundle together with its dependencies in a coroutine and raises the ResourceProxy
 * completion callbacks when done. Dependencies listed by ResourceManager are loaded first, one at
 * a time, through LoaderManager, which shares one proxy per URL. The bundle itself is then loaded
 * through a ResLoader. Byte counts from finished steps accumulate in mLoadedSize while the running
 * step feeds mProgressSize, so GetProgress rises across the whole chain.
 */
using UnityEngine;
using System.Collections;
using lib.singleton;
using lib.callback;
using lib.utils;
using System.Collections.Generic;
using System;
namespace lib.resource
{
    public class AssetBundleProxy : ResourceProxy
    {
        public override void Load(string _url, Callback<ResourceProxy> _callback, Type _resType)
        {
            // A proxy that is already running or finished only gains the callback, so a repeated
            // Load never starts a second download.
            if (mIsStart || mIsCompleted)
            {
                this.AddCallback(_callback);
                return;
            }
            mTotalSize = LoadingUtils.GetAssetBundleSize(_url, null);
            mLoadedSize = 0;
            mProgressSize = 0;
            base.Load(_url, _callback, _resType);
            Game.instance.StartCoroutine(LoadAssetbundle());
        }
        private IEnumerator LoadAssetbundle()
        {
            string[] _url = ResourceManager.instance.GetDependencies(mUrl);
            if (_url != null)
            {
                for (int i = 0; i < _url.Length; i++)
                {
                    ResourceProxy _resourceProxy = LoaderManager.instance.LoadAssetBundle(_url[i], null, null);
                    while (!_resourceProxy.IsDone())
                    {
                        mProgressSize = _resourceProxy.GetTotalSize() * _resourceProxy.GetProgress();
                        yield return 0;
                    }
                    if (!_resourceProxy.IsSuccess())
                    {
                        // A failed dependency marks the whole load as failed, but the loop
                        // continues and the main bundle is still requested.
                        mIsLoadError = true;
                    }
                    else
                    {
                        mProgressSize = 0;
                        mLoadedSize += _resourceProxy.GetTotalSize();
                    }
                }
            }
            
            ResLoader _loader = LoaderManager.instance.Load(mUrl, mResType, null);
            mAssetName = _loader.GetAssetName();
            while (!_loader.IsDone())
            {
                mProgressSize = _loader.GetSize() * _loader.GetProgress();
                yield return 0;
            }
            if (!_loader.IsSuccess())
            {
                mIsLoadError = true;
            }
            else
            {
                mProgressSize = 0;
                mLoadedSize += _loader.GetSize();
            }
            mIsSuccess = !mIsLoadError;
            // In Resources mode the loaded object is taken from the loader here. Otherwise the
            // ResourceProxy getters pull assets lazily from mAssetBundle.
            mAssetBundle = _loader.GetAssetBundle();
            if (ResPath.LoadFromResource)
            {
                mAsset = _loader.GetAsset();
            }
            OnCompleted();
        }
    }
}
