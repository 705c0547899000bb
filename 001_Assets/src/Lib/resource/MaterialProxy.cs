/*
 * Loads a material by resolving the name plus ".mat" through ResourceManager and waiting in a
 * coroutine on the shared AssetBundleProxy for that path. Success is set only when the bundle
 * proxy yields a material, and the callbacks are raised either way.
 */
using UnityEngine;
using System.Collections;
using System;
using lib.callback;
namespace lib.resource
{
    public class MaterialProxy : ResourceProxy
    {
        private AssetBundleProxy mABLoader;
        private string mMatrialUrl;
        public override void Load(string _url, Callback<ResourceProxy> _callback, Type _resType)
        {
            if (mIsStart || mIsCompleted)
            {
                this.AddCallback(_callback);
                return;
            }
            base.Load(_url, _callback, _resType);
            string _mUrl = ResourceManager.instance.GetResourcePath(_url + ".mat");
            if (ResPath.LoadFromResource)
            {
                mMatrialUrl = _mUrl;
            }
            else
            {
                mMatrialUrl = _mUrl;
            }
            Game.instance.StartCoroutine(LoadAssetBundle());
        }
        private IEnumerator LoadAssetBundle()
        {
            // This class sets no size fields, so GetProgress reports 0 while mTotalSize is 0, and
            // 1 once the load has succeeded.
            mABLoader = LoaderManager.instance.LoadAssetBundle(this.mMatrialUrl, null, typeof(Material));
            while (!this.mABLoader.IsDone())
            {
                yield return 0;
            }
            this.mMaterial = this.mABLoader.GetMaterial();
            if (this.mMaterial != null)
            {
                this.mIsSuccess = true;
            }
            this.OnCompleted();
        }
    }
}
