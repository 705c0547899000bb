/*
 * Base for pooled resource loaders that share one load among many callers and expose the result as
 * typed assets. Load records the URL and type and queues the callback. A subclass coroutine then
 * fills mAsset, mAssetBundle or a typed field and calls OnCompleted, which raises and clears the
 * queued callbacks. The typed getters read from mAsset when ResPath.LoadFromResource is set;
 * otherwise they load by mAssetName from mAssetBundle. Each getter caches its result in its own
 * field. Progress is a byte ratio built from mTotalSize, mLoadedSize and mProgressSize.
 */
using lib.callback;
using lib.singleton;
using System;
using System.Collections.Generic;
using UnityEngine;
using WELDAREX.UI.Component.Data;

namespace lib.resource
{
    public class ResourceProxy : IPool
    {
        /** 网络url */
        protected string mUrl;
        /// <summary>
        /// Name used to load from mAssetBundle; AssetBundleProxy copies it from the ResLoader.
        /// </summary>
        protected string mAssetName;
        protected TextAsset mTestAsset;
        protected Byte[] mBytes;
        protected Type mResType;
        protected GameObject mGameObject;
        protected Sprite mSprite;
        protected Texture2D mTexture2D;
        protected UnityEngine.Object mAsset;
        protected AssetBundle mAssetBundle;
        protected AudioClip mAudio;
        protected Material mMaterial;
        protected bool mIsCompleted;
        protected bool mIsSuccess;
        /// <summary>
        /// Set by any failing step. AssetBundleProxy derives mIsSuccess from it at the end, while
        /// the other subclasses set mIsSuccess directly.
        /// </summary>
        protected bool mIsLoadError;
        protected bool mIsStart;
        protected float mProgress;
        protected int mTotalSize;   //本次下载的assetsBundleitem的总大小
        protected int mLoadedSize;  //已经加载完毕的assetBundleitem的大小
        protected float mProgressSize; //已加载大小
        protected List<Callback<ResourceProxy>> mCallbacks = new List<Callback<ResourceProxy>>();

        public ResourceProxy()
        {
        }

        public String GetResPath()
        {
            return mUrl;
        }

        public String GetAssetName()
        {
            return mAssetName;
        }

        public virtual void Load(String _url, Callback<ResourceProxy> _callback, Type _resType)
        {
            // A second Load on a running or finished proxy keeps the first URL and type and only
            // registers the callback.
            if (mIsStart || mIsCompleted)
            {
                this.AddCallback(_callback);
                return;
            }
            mIsStart = true;
            mResType = _resType;
            mUrl = _url;
            this.AddCallback(_callback);
        }

        /// <summary>
        /// There are three outcomes. Before completion the callback is queued, and after a
        /// successful completion it runs at once. After a failed completion it is dropped and never
        /// called, so callers that attach late to a failed load get no notification.
        /// </summary>
        public virtual void AddCallback(Callback<ResourceProxy> _callback)
        {
            if (_callback != null)
            {
                if (mIsCompleted && mIsSuccess)
                {
                    _callback(this);
                }
                else if(!mIsCompleted)
                {
                    this.mCallbacks.Add(_callback);
                }
            }
        }

        public bool IsDone()
        {
            return this.mIsCompleted;
        }

        public bool IsSuccess()
        {
            return this.mIsSuccess;
        }

        public bool IsStart()
        {
            return this.mIsStart;
        }

        public int GetTotalSize() {
            return mTotalSize;
        }

        /// <summary>
        /// Example: mTotalSize 1000, mLoadedSize 400 and mProgressSize 100 give 0.5. Success
        /// short-circuits to 1, and a zero total returns 0, which avoids dividing by zero.
        /// </summary>
        public float GetProgress()
        {
            if (mIsSuccess) {
                return 1.0f;
            }
            if (mTotalSize == 0) {
                return 0.0f;
            }
            return (mProgressSize + mLoadedSize) / mTotalSize;
        }

        public GameObject GetSrcGameObject()
        {
            if (ResPath.LoadFromResource)
            {
                try
                {
                    if (mGameObject == null)
                    {
                        // In Resources mode the cast runs only while mGameObject is null. A wrong
                        // type is logged with the URL, and the method returns null instead of
                        // throwing.
                        mGameObject = (GameObject)mAsset;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("强转失败：" + mUrl);
                }
            }
            else
            {
                if (mGameObject == null && mAssetBundle != null)
                    mGameObject = mAssetBundle.LoadAsset<GameObject>(mAssetName);
            }
            return mGameObject;
        }

        public Sprite GetSpriteFromAtlas(String _assetName)
        {
            if (ResPath.LoadFromResource)
            {
                try
                {
                    if (mSprite == null)
                    {
                        // Unlike GetSrcGameObject, a failed cast here is logged and then rethrown
                        // to the caller.
                        mSprite = (Sprite)mAsset;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("强转失败Sprite：" + mUrl);
                    throw;
                }                
            }
            else
            {
                // In bundle mode the sprite is cached after the first lookup, so later calls with
                // a different name still return that first sprite.
                if (!string.IsNullOrEmpty(_assetName) && mSprite == null && mAssetBundle != null)
                {
                    mSprite = mAssetBundle.LoadAsset<Sprite>(_assetName);
                }
            }
            return mSprite;
        }

        public Sprite GetSpriteFromAtlas()
        {
            return GetSpriteFromAtlas(mAssetName);
        }

        /// <summary>
        /// Returns a new instance on every call, never the cached source object, so the caller owns
        /// the clone. When no source exists even after GetSrcGameObject, an error is logged and
        /// null is returned.
        /// </summary>
        public virtual GameObject GetGameObject()
        {
            if (this.mGameObject != null)
            {
                return GameObject.Instantiate<GameObject>(this.mGameObject);
            }
            GetSrcGameObject();
            if (this.mGameObject != null)
            {
                return GameObject.Instantiate<GameObject>(this.mGameObject);
            }
            UnityEngine.Debug.LogError("GameObject is null." + mAssetName);
            return null;
        }

        public Texture2D GetTexture()
        {
            if (ResPath.LoadFromResource)
            {
                if (mTexture2D == null)
                {
                    mTexture2D = (Texture2D)mAsset;
                }
            }
            else
            {
                if (mTexture2D == null && mAssetBundle != null)
                    mTexture2D = this.mAssetBundle.LoadAsset<Texture2D>(this.mAssetName);
            }
            return this.mTexture2D;
        }

        public AudioClip GetAudio()
        {
            if (ResPath.LoadFromResource)
            {
                if (mAudio == null)
                {
                    mAudio = (AudioClip)mAsset;
                }
            }
            else
            {
                if (mAudio == null && mAssetBundle != null)
                    mAudio = mAssetBundle.LoadAsset<AudioClip>(mAssetName);
            }
            return mAudio;
        }

        public Material GetMaterial()
        {
            if (ResPath.LoadFromResource)
            {
                if (mMaterial == null)
                {
                    mMaterial = (Material)mAsset;
                }
            }
            else
            {
                if (mMaterial == null && mAssetBundle != null)
                    mMaterial = mAssetBundle.LoadAsset<Material>(mAssetName);
            }
            return mMaterial;
        }

        public AssetBundle GetAssetBundle()
        {
            return this.mAssetBundle;
        }

        public UnityEngine.Object GetAsset()
        {
            if (ResPath.LoadFromResource)
            {

            }
            else
            {
                if (this.mAsset == null && this.mAssetBundle != null)
                {
                    mAsset = this.mAssetBundle.LoadAsset(mAssetName);
                }
            }
            return this.mAsset;
        }

        public Byte[] GetBytes()
        {
            return this.mBytes;
        }

        public string GetText()
        {
            if (ResPath.LoadFromResource)
            {
                // In Resources mode the cast is redone on every call rather than cached.
                mTestAsset = (TextAsset)mAsset;
            }
            else
            {
                if (mTestAsset == null && mAssetBundle != null) mTestAsset = this.mAssetBundle.LoadAsset<TextAsset>(mAssetName);
            }
            // Uses the implicit bool test of UnityEngine.Object, so a destroyed asset also counts
            // as missing.
            if (mTestAsset) return this.mTestAsset.text;
            return null;
        }

        public virtual void Reset()
        {

        }


        protected void OnCompleted()
        {
            // mIsStart is cleared and mIsCompleted set before the callbacks run. A callback that
            // calls Load or AddCallback on this proxy is therefore handled as finished and is not
            // queued into the list being walked.
            mIsStart = false;
            mIsCompleted = true;
            for (int i = 0; i < mCallbacks.Count; i++)
            {
                mCallbacks[i](this);
            }
            mCallbacks.Clear();
        }

        public virtual void Clear()
        {

        }
    }
}
