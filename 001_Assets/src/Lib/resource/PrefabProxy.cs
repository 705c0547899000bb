/*
 * Loads a prefab by resolving the name plus ".prefab" and waiting in a coroutine on the shared
 * AssetBundleProxy. It mirrors that proxy's byte progress so that GetProgress can be polled while
 * waiting.
 */
using UnityEngine;
using System.Collections;
using System;
using lib.callback;
namespace lib.resource
{
    public class PrefabProxy : ResourceProxy
    {
        private AssetBundleProxy mABLoader;
        private string mPrefabUrl;
        public override void Load(string _url, Callback<ResourceProxy> _callback, Type _resType)
        {
            if (mIsStart || mIsCompleted)
            {
                this.AddCallback(_callback);
                return;
            }
            base.Load(_url, _callback, _resType);
            string _path = ResourceManager.instance.GetResourcePath(_url + ".prefab");
            this.mPrefabUrl = _path;
            this.mTotalSize = lib.utils.LoadingUtils.GetAssetBundleSize(this.mPrefabUrl, null);;
            this.mLoadedSize = 0;
            this.mProgressSize = 0;
            Game.instance.StartCoroutine(LoadAssetBundle());
        }
        private IEnumerator LoadAssetBundle()
        {
            mABLoader = LoaderManager.instance.LoadAssetBundle(this.mPrefabUrl, null, typeof(GameObject));
            while (!this.mABLoader.IsDone())
            {
                // Example: with the bundle at 0.25 of 2000 bytes, mProgressSize is 500, and with
                // mTotalSize 2000 GetProgress reports 0.25.
                mProgressSize = mABLoader.GetProgress() * mABLoader.GetTotalSize();
                yield return 0;
            }
            this.mGameObject = this.mABLoader.GetSrcGameObject();
            if (this.mGameObject != null)
            {
                // On success the whole bundle size moves into mLoadedSize. On failure the
                // callbacks still fire, with mIsSuccess false.
                mProgressSize = 0;
                mLoadedSize = mABLoader.GetTotalSize();
                this.mIsSuccess = true;
            }
            this.OnCompleted();
        }
    }
}
