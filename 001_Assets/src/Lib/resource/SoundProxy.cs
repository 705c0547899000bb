/*
 * Loads an AudioClip for a URL as a ResourceProxy. The first Load resolves the style or default
 * path and starts a coroutine that asks LoaderManager for the bundle. The coroutine polls the
 * bundle proxy every frame, stores the clip, marks success when a clip exists, and calls
 * OnCompleted.
 */
using System.Collections;
using lib.callback;
using lib.singleton;
using UnityEngine;

namespace lib.resource
{
    public class SoundProxy : ResourceProxy
    {
        private AssetBundleProxy mABLoader;
        private string mSoundUrl;
        
        public override void Load(string _url, Callback<ResourceProxy> _callback, System.Type _resType)
        {
            // Once a load has started or finished, a repeat request only registers its callback,
            // so ResourceManager's shared proxy loads once.
            if (mIsStart || mIsCompleted)
            {
                AddCallback(_callback);
            }
            else
            {
                base.Load(_url, _callback, _resType);

                //需要加载的资源的真实路径
                var sourceFullPath = ResourceManager.instance.GetResourcePath(_url);

                if (ResPath.LoadFromResource)
                {
                    mSoundUrl = sourceFullPath;
                }
                else
                {
                    mSoundUrl = sourceFullPath;
                }
                Game.instance.StartCoroutine(LoadAssetBundle());
            }
        }

        private IEnumerator LoadAssetBundle()
        {
            // No callback goes to LoaderManager; completion is detected by polling IsDone.
            mABLoader = LoaderManager.instance.LoadAssetBundle(mSoundUrl, null, typeof(AudioClip));

            while (!mABLoader.IsDone())
            {
                yield return 0;
            }

            // A null clip leaves mIsSuccess false, but OnCompleted still runs so waiting callbacks
            // are released.
            mAudio = mABLoader.GetAudio();
            if (null != mAudio)
            {
                mIsSuccess = true;
            }

            OnCompleted();
        }
    }
}
