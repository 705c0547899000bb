/*
 * Loads a Texture2D synchronously from the Resources folder, logs the path, and reports completion
 * through DelayerManager with content set to the texture or null.
 */
using UnityEngine;

namespace Assets.Lib.resource.LoadProgress
{
    public class LoadTextureFromResource : AbsLoadProgress<Texture2D>
    {
        private string mPath;
        public LoadTextureFromResource(string _path)
        {
            mPath = _path;
        }
        public override float progress
        {
            get
            {
                return 100;
            }
        }

        protected override void RealStartLoad()
        {
            Texture2D asset = Resources.Load<Texture2D>(mPath);
            Debug.Log("加载图片：" + mPath);
            // loadEnd and success are set before the delayed completion so that callbacks can read
            // them. A missing texture ends with success false.
            loadEnd = true;
            if (asset == null)
            {
                content = null;
                success = false;
            }
            else
            {
                content = asset;
                success = true;
            }
            Assets.Lib.Fight.Manager.DelayerManager.instance.AddDelayer(0, OnLoadComplete, 1);
        }
    }
}
