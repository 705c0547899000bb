/*
 * Loads a text resource by name through a LoadProgressGroup that holds two Resources text loaders,
 * one for the style path and one for the default path. When the group completes, its content is
 * cached. OnLoadComplete then passes that same string to every queued callback. A null or empty
 * result is logged but still delivered, so callers must handle it themselves.
 */
using Assets.Lib.resource.LoadProgress;
using lib.callback;
using lib.resource;
using lib.singleton;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Lib.resource.ResourceItem
{
    public class ResourceItemText : AbsResourceItem<string>
    {
        private string mResourceName;

        private LoadProgressGroup<string> mProgressGroup;

        public ResourceItemText(string _prefabName)
        {
            mResourceName = _prefabName;
        }

        public override void CheckPathItem(string _path)
        {
        }

        protected override void RealStartLoad()
        {
            // Style path ("ResourceMagic/" + name) is added first, then the default path
            // ("ResourceNormal/" + name); the group is rebuilt on each real load.
            mProgressGroup=new LoadProgressGroup<string>();
            mProgressGroup.AddLoadProgress(new LoadTxtFromResource(ResPath.GetLocalResourcePath(mResourceName)));
            mProgressGroup.AddLoadProgress(
                new LoadTxtFromResource(ResPath.GetLocalResourceDefaultPath(mResourceName)));

            mProgressGroup.StartLoad(ProgressComplete);
        }

        public override string content { get; set; }
        void ProgressComplete()
        {
            content = mProgressGroup.content;
            OnLoadComplete();
        }

        protected override void OnLoadComplete()
        {
            mLoadComplete = true;
            // Both null and "" count as a failure for logging, yet callbacks still receive exactly
            // that value.
            if (string.IsNullOrEmpty(content))
            {
                Debug.LogError("加载text结果为空：" + mResourceName);
            }
            
            foreach (var onEvent in mCallbackList)
            {
                if (null != onEvent)
                {
                    onEvent(content);
                }
            }
            mCallbackList.Clear();
        }
    }
}
