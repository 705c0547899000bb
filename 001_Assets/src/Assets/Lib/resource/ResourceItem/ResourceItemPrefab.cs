/*
 * Loads a prefab by name through a LoadProgressGroup that holds two Resources loaders, one for the
 * style folder and one for the default folder. When the group finishes, its content becomes the
 * cached template. OnLoadComplete then gives every waiting callback its own instantiated copy, or
 * null if nothing loaded.
 */
using Assets.Lib.resource.LoadProgress;
using lib.callback;
using lib.resource;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Lib.resource.ResourceItem
{
    public class ResourceItemPrefab : AbsResourceItem<GameObject>
    {
        private string mPrefabName;

        private Assets.Lib.resource.LoadProgress.LoadProgressGroup<GameObject> mProgressGroup;

        public ResourceItemPrefab(string _prefabName)
        {
            mPrefabName = _prefabName;
        }

        public override void CheckPathItem(string _path)
        {
        }

        protected override void RealStartLoad()
        {
            // A new group is built on each real load, with the style path ("ResourceMagic/" +
            // name) added before the default path ("ResourceNormal/" + name).
            mProgressGroup = new LoadProgressGroup<GameObject>();
            mProgressGroup.AddLoadProgress(new LoadPrefabFromResource(ResPath.GetLocalResourcePath(mPrefabName)));
            mProgressGroup.AddLoadProgress(new LoadPrefabFromResource(ResPath.GetLocalResourceDefaultPath(mPrefabName)));
            mProgressGroup.StartLoad(ProgressComplete);
        }

        public override GameObject content { get; set; }
        void ProgressComplete()
        {
            content = mProgressGroup.content;
            OnLoadComplete();
        }

        protected override void OnLoadComplete()
        {
            mLoadComplete = true;
            if(null==content)
            {
                // The failure is only logged; callbacks still run and receive null.
                Debug.LogError("加载prefab失败：" + mPrefabName);
            }

            foreach (var onEvent in mCallbackList)
            {
                if(null!=onEvent)
                {
                    // Each callback gets a fresh Instantiate of the cached template, so callers
                    // can change or destroy their object without affecting content or other
                    // callers.
                    onEvent(null == content ? null : GameObject.Instantiate(content));
                }                
            }
            mCallbackList.Clear();
        }
    }
}
