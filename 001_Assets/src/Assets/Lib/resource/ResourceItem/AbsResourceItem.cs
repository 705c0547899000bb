/*
 * Caches one loaded resource and shares it between callers: StartLoad queues each caller's
 * callback, the first call runs the subclass's RealStartLoad, and the subclass's OnLoadComplete
 * hands content to every queued callback and empties the queue. Once a load has finished, later
 * StartLoad calls get their result straight away from the cached content.
 */
using System.Collections.Generic;
using lib.callback;
using lib.singleton;
using UnityEngine;

namespace Assets.Lib.resource.ResourceItem
{
    public abstract class AbsResourceItem<T>:IResourceItem<T>
    {
        protected bool mLoadComplete;
        protected bool mIsLoading;

        protected List<Callback<T>> mCallbackList=new List<Callback<T>>();

        public abstract void CheckPathItem(string _path);
        protected abstract void RealStartLoad();
        public abstract T content { get; set; }

        protected abstract void OnLoadComplete();
              
        public void StartLoad(Callback<T> _onLoadComplete)
        {
            // After completion, the new callback is queued first so that OnLoadComplete, which
            // runs and then clears the whole list, delivers the cached content to it at once.
            if(mLoadComplete)
            {
                mCallbackList.Add(_onLoadComplete);
                OnLoadComplete();
            }
            else
            {
                mCallbackList.Add(_onLoadComplete);
                // mIsLoading stops a second caller from starting another load while the first one
                // is still in progress; that caller only waits in mCallbackList.
                if(!mIsLoading)
                {
                    mIsLoading = true;
                    RealStartLoad();
                }                
            }
        }
    }
}
