/*
 * Loads one asset bundle through Unity's WWW and picks its source: the local cache file if it
 * exists, else StreamingAssets if that file is listed, else the CDN. A failed request is retried
 * up to MaxRetry times, and after a cache failure the cache is skipped. On completion the queued
 * callbacks run, and a successful StreamingAssets or CDN download is written into the cache under
 * its md5 name. When ResPath.LoadFromResource is set, no request is made and the loader completes
 * after one frame. As an IPool object, it is reset by Clear or Reset before reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using lib.callback;
using lib.resource.Data;
using lib.singleton;
using Lib.Define;
using UnityEngine;
using WELDAREX.UI.Component.Data;

namespace lib.resource
{
    public class ResLoader : IPool
    {
        /// <summary>
        /// Retries per Load call, so with 3 a resource gets at most four WWW attempts before
        /// OnLoaded reports failure.
        /// </summary>
        public static int MaxRetry = 3;

        private string mResPath = null;
        private string mResName = null;
        private string mAssetName = null;
        private bool mNoCache = false;

        private string mCDNFullPath = null;
        private string mCacheFullPath = null;
        private string mSteamingFullPath = null;
        private Type mType = typeof(UnityEngine.Object);

        /// <summary>
        /// Holds only the latest request; each retry's StartLoad replaces it, and progress, text
        /// and bytes are always read from it.
        /// </summary>
        private WWW mWWW = null;

        private float mProgress = 0f;
        private bool mForceLoadFromCDN = false;
        private bool mIsSuccess = false;

        private bool mIsCompleted = false;

        private bool mIsStart = false;

        private int mVersion = 0;
        private int mRetry = 0;

        private bool mLoadFromStreamingAssets = false;

        private bool mLoadFromCDN = false;


        /// <summary>
        /// Callbacks waiting for completion; OnLoaded runs them in insertion order and then clears
        /// the list.
        /// </summary>
        private List<Callback<ResLoader>> mCallbacks = new List<Callback<ResLoader>>();

        #region 返回值

        private UnityEngine.Object mAsset = null;
        private AssetBundle mAssetBundle = null;
        private byte[] mBytes = null;

        private int mSize = 0;

        #endregion

        /// <summary>
        /// 加载资源
        /// </summary>
        public void Load(string _url, Type _type, Callback<ResLoader> _callback, bool _noCache = false)
        {
            // The retry budget is restored on every Load, while the source flags keep their values
            // until Clear.
            mRetry = MaxRetry;
            mNoCache = _noCache;

            //通过全局检测,获取资源的位置
            var assetBundleItem =
                ResourceManager.instance.GetAssetBundleItem(_url);

            //目标不存在
            if (null == assetBundleItem)
            {
                // If no manifest entry exists, which includes every request made before the
                // manifest is loaded, the URL itself serves as the file name and the asset name,
                // and the size is set to a flat 100.
                mResPath = _url;
                mResName = _url;
                mAssetName = _url;
                mSize = 100;
                if (!ResPath.LoadFromResource)
                    Debug.LogError("不存在的URL:" + _url);
            }
            else
            {
                mResPath = _url;
                // With a manifest entry, the md5 is the file name in the cache, in StreamingAssets
                // and on the CDN, while assetsPath names the asset inside the bundle for GetAsset.
                mResName = assetBundleItem.md5;
                mAssetName = assetBundleItem.assetsPath;

                mSize = assetBundleItem.size;
                Debug.Log("md5:" + mResName);
            }
            mType = _type;

            if (_callback != null)
            {
                mCallbacks.Add(_callback);
            }

            StartLoad();
        }

        public string GetResPath()
        {
            return mResPath;
        }

        public string GetAssetName()
        {
            return mAssetName;
        }

        public int GetSize()
        {
            return mSize;
        }

        /// <summary>
        /// Returns 1 after success and 0 before any request exists; otherwise it returns the
        /// current WWW progress, which also applies after a failure.
        /// </summary>
        public float GetProgress()
        {
            if (mIsSuccess)
            {
                return 1;
            }

            if (null == mWWW)
            {
                return 0;
            }

            return mWWW.progress;
        }

        public void AddCallback(Callback<ResLoader> _callback)
        {
            if (null != _callback)
            {
                // A late callback runs immediately only when the load succeeded; after a failed
                // load it stays queued and runs only if OnLoaded runs again.
                if (mIsCompleted && mIsSuccess)
                {
                    _callback(this);
                }
                else
                {
                    mCallbacks.Add(_callback);
                }
            }
        }

        private void StartLoad()
        {
            //如果是编辑器加载资源,否则从Resources加载
            if (ResPath.LoadFromResource)
            {
                Game.instance.StartCoroutine(LoadFromResource(mResPath, mType));
                return;
            }


            mCDNFullPath = ResPath.CDNPath + "/" + mResName;
            mCacheFullPath = ResPath.LocalPath + "/" + mResName;
            mSteamingFullPath = ResPath.StreamingPath + "/" + mResName;
            
            // Order of sources: a cache hit first, unless a CDN load was forced or this is a web
            // player. Next comes StreamingAssets, tried at most once per load because of
            // mLoadFromStreamingAssets. The CDN comes last. Example: a cache read fails, which
            // sets mForceLoadFromCDN; the retry goes to StreamingAssets if the file is listed, and
            // the retry after that goes to the CDN.
            if (!mForceLoadFromCDN && !Application.isWebPlayer && File.Exists(mCacheFullPath))
            {
                Debug.Log("从Loal加载:" + mResPath);
                Game.instance.StartCoroutine(LoadFromWWW(ResPath.GetWWWCacheFullPath(mResName), mType));
            }
            else if (!mLoadFromStreamingAssets && ResourceManager.instance.IsExistsStreamingFile(mResName))
            {
                Debug.Log("从StreamingAssets加载:" + mResPath);
                mLoadFromStreamingAssets = true;
                Game.instance.StartCoroutine(LoadFromWWW(ResPath.GetWWWStreamingFullPath(mResName), mType));
            }
            else
            {
                // Marking the CDN source makes OnLoaded copy the downloaded bytes into the cache,
                // so the next load of this md5 finds File.Exists true.
                Debug.LogError("从CDN加载:" + mResPath);
                mLoadFromCDN = true;
                Game.instance.StartCoroutine(LoadFromWWW(ResPath.GetCDNFullPath(mResName), mType));
            }
        }

        private IEnumerator LoadFromResource(string _url, Type _type)
        {
            // Waits one frame so callbacks run asynchronously, as they do on the WWW path. Success
            // depends only on whether mAsset is already set, and OnLoaded runs either way.
            yield return 0;
            if (null != mAsset)
            {
                mIsSuccess = true;
            }
            OnLoaded();
        }

        private IEnumerator LoadFromWWW(string _url, Type _type)
        {

            mWWW = new WWW(_url);
            // The loop polls once per frame and copies progress into mProgress until the request
            // finishes.
            yield return 0;

            //wait for finished
            while (!mWWW.isDone)
            {
                mProgress = mWWW.progress;
                yield return 0;
            }

            // An empty error string counts as success, and the bundle is taken from the finished
            // request.
            if (String.IsNullOrEmpty(mWWW.error))
            {
                mAssetBundle = mWWW.assetBundle;
                mIsSuccess = true;
                OnLoaded();
            }
            else
            {
                if (mRetry > 0)
                {
                    Debug.LogError("加载错误:" + mWWW.error + "   " + _url);
                    mRetry--;
                    // Only a failed cache read forces the CDN; a failed StreamingAssets or CDN
                    // attempt already steers the next StartLoad away from that source.
                    if (!mLoadFromCDN && !mLoadFromStreamingAssets)
                        mForceLoadFromCDN = true;

                    // Each retry starts a new coroutine through StartLoad, and this coroutine then
                    // ends.
                    StartLoad();
                }
                else
                {
                    Debug.LogError("加载错误:" + mWWW.error + "   " + _url);
                    // Retries are used up, so completion is reported with mIsSuccess still false
                    // and callbacks receive a failed loader.
                    OnLoaded();
                }
            }

        }

        public string GetWWWText()
        {
            if (null != mWWW)
            {
                return mWWW.text;
            }
            return String.Empty;
        }

        public AssetBundle GetAssetBundle()
        {
            return mAssetBundle;
        }

        public byte[] GetBytes()
        {
            if (null != mWWW)
            {
                // Bytes are refreshed from the current request when one exists; otherwise the last
                // copied array, or null, is returned.
                mBytes = mWWW.bytes;
            }
            return mBytes;
        }

        public TextAsset GetTextAsset(string _assetName)
        {
            if (null == mAssetBundle)
            {
                return null;
            }

            return (TextAsset)mAssetBundle.LoadAsset(_assetName, typeof(TextAsset));
        }
        public UnityEngine.Object GetAsset()
        {
            // Loads the asset from the bundle the first time it is asked for, by mAssetName and
            // mType, and returns the cached object after that.
            if (null == mAsset && null != mAssetBundle)
            {
                mAsset = mAssetBundle.LoadAsset(mAssetName, mType);
            }
            return mAsset;
        }

        private void OnLoaded()
        {
            // mIsCompleted is set before callbacks run, so a callback calling IsDone or
            // AddCallback sees the finished state.
            mIsCompleted = true;
            mIsStart = false;

            //回调
            for (int i = 0; i < mCallbacks.Count; ++i)
            {
                mCallbacks[i](this);
            }

            mCallbacks.Clear();

            // Caching happens after callbacks and only for StreamingAssets or CDN sources, so a
            // file read from the cache is never written back to itself.
            if (mIsSuccess && (mLoadFromCDN || mLoadFromStreamingAssets))
            {
                GetBytes();
                if (null != mBytes)
                    System.IO.File.WriteAllBytes(mCacheFullPath, mBytes);
            }
        }

        public bool IsDone()
        {
            return mIsCompleted;
        }

        public bool IsSuccess()
        {
            return mIsSuccess;
        }

        public void Reset()
        {
            Clear();
        }

        public void Clear()
        {
            // Resets the state flags, the request and the asset so a pooled loader starts fresh;
            // Load sets the names, type and retry count again.
            mIsSuccess = false;
            mIsCompleted = false;
            mIsStart = false;
            mLoadFromStreamingAssets = false;
            mLoadFromCDN = false;
            mForceLoadFromCDN = false;

            mAsset = null;

            mProgress = 0f;
            mWWW = null;
            mCallbacks.Clear();
        }
    }
}
