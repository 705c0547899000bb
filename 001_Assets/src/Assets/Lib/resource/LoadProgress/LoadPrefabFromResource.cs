/*
 * Loads a prefab synchronously from Unity's Resources folder at the given path, records whether it
 * was found, and reports completion through DelayerManager instead of calling OnLoadComplete
 * directly.
 */
using UnityEngine;

namespace Assets.Lib.resource.LoadProgress
{
    public class LoadPrefabFromResource : AbsLoadProgress<GameObject>
    {
        private string mPath;
        public LoadPrefabFromResource(string _path)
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
            content = Resources.Load<GameObject>(mPath);
            loadEnd = true;
            // A missing path leaves content null and success false, but the completion callback is
            // still scheduled.
            if (content == null)
                success = false;
            else
                success = true;

            Assets.Lib.Fight.Manager.DelayerManager.instance.AddDelayer(0, OnLoadComplete, 1);
        }
    }
}
