/*
 * Loads a Texture2D for a URL as a ResourceProxy for ResourceManager.GetResourceForTexture. The
 * first Load resolves the style or default path and starts a coroutine. The coroutine waits for
 * LoaderManager's bundle proxy, stores its texture, marks success when a texture exists, and calls
 * OnCompleted.
 */
using System.Collections;
using lib.callback;
using lib.singleton;

namespace lib.resource
{
    public class TextureProxy : ResourceProxy
    {
        private AssetBundleProxy mABLoader;
        private string mTextureUrl;

        public override void Load(string _url, Callback<ResourceProxy> _callback, System.Type _resType)
        {
            // A request that arrives after loading has started or finished just adds its callback,
            // so one texture load serves every caller of that name.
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
                    mTextureUrl = sourceFullPath;
                }
                else
                {
                    mTextureUrl = sourceFullPath;
                }
                Game.instance.StartCoroutine(LoadAssetBundle());
            }
        }

        private IEnumerator LoadAssetBundle()
        {
            // The bundle request is made without a callback; the loop below polls IsDone once per
            // frame instead.
            mABLoader = LoaderManager.instance.LoadAssetBundle(mTextureUrl, null, typeof(UnityEngine.Texture2D));

            while (!mABLoader.IsDone())
            {
                yield return 0;
            }

            // A null texture leaves mIsSuccess false; OnCompleted still runs, and
            // ResourceItemSprite, for example, then falls back to its default sprite.
            mTexture2D = mABLoader.GetTexture();
            if (null != mTexture2D)
            {
                mIsSuccess = true;
            }

            OnCompleted();
        }
    }
}
