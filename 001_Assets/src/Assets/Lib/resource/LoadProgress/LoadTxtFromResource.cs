/*
 * Loads a TextAsset from the Resources folder and exposes its text as the string content,
 * reporting completion through DelayerManager.
 */
using UnityEngine;

namespace Assets.Lib.resource.LoadProgress
{
    public class LoadTxtFromResource : AbsLoadProgress<string>
    {
        private string mPath;
        public LoadTxtFromResource(string _path)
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
            TextAsset asset = Resources.Load<TextAsset>(mPath);
            loadEnd = true;
            if (asset == null)
            {
                // When the asset is missing, content is an empty string rather than null, so it
                // can be read without a null check, but success is false.
                content = "";
                success = false;
            }
            else
            {
                content = asset.text;
                success = true;
            }
            Assets.Lib.Fight.Manager.DelayerManager.instance.AddDelayer(0, OnLoadComplete, 1);
        }
    }
}
