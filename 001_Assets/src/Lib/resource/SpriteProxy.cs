/*
 * Loads one sprite out of an atlas bundle for ResourceManager.GetResourceForSprite. The first Load
 * resolves the style or default path and reads the sprite's asset name from the manifest. A
 * coroutine then waits for LoaderManager's bundle proxy, takes the sprite from the atlas by that
 * name, and calls OnCompleted.
 */
using System.Collections;
using lib.callback;
using lib.singleton;

namespace lib.resource
{
    public class SpriteProxy : ResourceProxy
    {
        private AssetBundleProxy mABLoader;
        private string mPrefabUrl;

        public string spriteKey { get; set; }

        public override void Load(string _url, Callback<ResourceProxy> _callback, System.Type _resType)
        {
            if (mIsStart || mIsCompleted)
            {
                AddCallback(_callback);
            }
            else
            {
                base.Load(_url, _callback, _resType);

                //需要加载的资源的真实路径
                var sourceFullPath = ResourceManager.instance.GetResourcePath(_url);
                // The manifest entry's assetsPath becomes the sprite name looked up in the atlas;
                // without an entry, mAssetName keeps whatever value it already had.
                var assetItem = ResourceManager.instance.GetAssetBundleItem(sourceFullPath);
                mPrefabUrl = sourceFullPath;
                if (null != assetItem)
                {
                    // Until the manifest is loaded, GetAssetBundleItem returns null and this
                    // assignment is skipped.
                    mAssetName = assetItem.assetsPath;
                }
                Game.instance.StartCoroutine(LoadAssetBundle());
            }
        }

        private IEnumerator LoadAssetBundle()
        {
            mABLoader = LoaderManager.instance.LoadAssetBundle(mPrefabUrl, null, typeof(UnityEngine.Sprite));

            while (!mABLoader.IsDone())
            {
                yield return 0;
            }

            // Success requires a sprite matching mAssetName in the loaded atlas; OnCompleted runs
            // whether or not one was found.
            mSprite = mABLoader.GetSpriteFromAtlas(mAssetName);
            if (null != mSprite)
            {
                mIsSuccess = true;
            }

            OnCompleted();
        }
    }
}
