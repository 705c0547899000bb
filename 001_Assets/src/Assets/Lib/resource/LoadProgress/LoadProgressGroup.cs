/*
 * Tries a queue of loaders of the same result type one after another until one succeeds, and takes
 * that loader's content as its own. Each queued loader starts only after the previous one has
 * completed with success false. The first success clears the queue and ends the group; running out
 * of loaders ends it as a failure.
 */
using System.Collections.Generic;
using UnityEngine.Events;
namespace Assets.Lib.resource.LoadProgress
{
    public class LoadProgressGroup<T> : AbsLoadProgress<T>
    {
        List<ILoadProgress<T>> mLoadProgressList = new List<ILoadProgress<T>>();
        ILoadProgress<T> mCurProgress;
        /// <summary>
        /// Largest queue length ever reached. LoadNext removes entries from the queue, so progress
        /// needs this value as a fixed denominator.
        /// </summary>
        private int mMaxCount;

        public void AddLoadProgress(ILoadProgress<T> _progress)
        {
            mLoadProgressList.Add(_progress);
            if (mMaxCount < mLoadProgressList.Count) {
                mMaxCount = mLoadProgressList.Count;
            }
        }

        protected override void RealStartLoad()
        {
            LoadNext();
        }

        private void LoadNext()
        {
            if (mLoadProgressList.Count > 0)
            {
                mCurProgress = mLoadProgressList[0];
                mLoadProgressList.Remove(mCurProgress);
                mCurProgress.StartLoad(OnLoadCompleteOne);
            }
            else
            {
                // All sources failed or none were added; OnLoadComplete is raised as a failure.
                loadEnd = true;
                success = false;
                OnLoadComplete();
            }
        }

        void OnLoadCompleteOne()
        {
            if (mCurProgress.success)
            {
                this.content = mCurProgress.content;
                loadEnd = true;
                success = true;
                mLoadProgressList.Clear();
                OnLoadComplete();
            }
            else
            {
                LoadNext();
            }
        }
        public override float progress
        {
            get {
                if (loadEnd) {
                    return 1;
                }
                // Example: with mMaxCount 3, two loaders still queued and the current one at 0.5,
                // this gives (3 - 2 + 0.5) / 3 = 0.5.
                return (mMaxCount - mLoadProgressList.Count * 1.0f + mCurProgress.progress) / mMaxCount;
            }
        }
    }
}
