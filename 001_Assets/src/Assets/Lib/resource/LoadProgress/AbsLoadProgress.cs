/*
 * Base for one-shot loads that hand a typed result to callbacks. StartLoad registers a callback
 * and runs the subclass's RealStartLoad, which sets loadEnd, success and content before it calls
 * OnLoadComplete.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Lib.resource.LoadProgress
{
    public abstract class AbsLoadProgress<T> : ILoadProgress<T>
    {
        public bool loadEnd { get; protected set; }
        public bool success { get; protected set; }
        private UnityAction mOnLoadComplete;
        public abstract float progress { get; }
        protected abstract void RealStartLoad();
        public void StartLoad(UnityAction _onLoadComplete)
        {
            mOnLoadComplete += _onLoadComplete;
            RealStartLoad();
        }
        protected void OnLoadComplete()
        {
            if (mOnLoadComplete != null)
            {
                mOnLoadComplete();
            }
            // The callbacks are cleared after they are invoked, so each registered callback runs
            // at most once per completion.
            mOnLoadComplete = null;
        }
        public T content { get; protected set; }
    }
}
