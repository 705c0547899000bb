/*
 * Loads a Texture2D by name through a LoadProgressGroup that holds two Resources texture loaders,
 * one for the style path and one for the default path. The group's content is cached on
 * completion. OnLoadComplete then gives that same texture instance to every queued callback. A
 * missing texture is logged and delivered as null.
 */
using Assets.Lib.resource.LoadProgress;
using lib.callback;
using lib.resource;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Lib.resource.ResourceItem
{
    public class ResourceItemTexture : AbsResourceItem<Texture2D>
    {
        private string mResourceName;

        private LoadProgressGroup<Texture2D> mProgressGroup;

        public ResourceItemTexture(string _resourceName)
        {
            mResourceName = _resourceName;
        }

        public override void CheckPathItem(string _path)
        {
        }

        protected override void RealStartLoad()
        {
            // Style path ("ResourceMagic/" + name) is registered before the default path
            // ("ResourceNormal/" + name).
            mProgressGroup = new LoadProgressGroup<Texture2D>();
            mProgressGroup.AddLoadProgress(new LoadTextureFromResource(ResPath.GetLocalResourcePath(mResourceName)));
            mProgressGroup.AddLoadProgress(new LoadTextureFromResource(ResPath.GetLocalResourceDefaultPath(mResourceName)));
            mProgressGroup.StartLoad(ProgressComplete);
        }

        public override Texture2D content { get; set; }
        void ProgressComplete()
        {
            content = mProgressGroup.content;
            OnLoadComplete();
        }

        protected override void OnLoadComplete()
        {
            mLoadComplete = true;
            if (content == null)
            {
                Debug.LogError("加载Texture2D失败" + mResourceName);
            }
            
            foreach (var onEvent in mCallbackList)
            {
                if (null != onEvent)
                {
                    // Unlike the prefab item, the texture is not copied, so every caller shares
                    // one Texture2D object.
                    onEvent(content);
                }
            }
            mCallbackList.Clear();
        }
    }
}
