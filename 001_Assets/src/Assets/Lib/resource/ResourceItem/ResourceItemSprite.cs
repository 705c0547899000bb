/*
 * Builds a Sprite from a texture that ResourceManager.GetResourceForTexture loads under
 * "LocalResource/Image/" + name. The texture proxy's callback creates the sprite. OnLoadComplete
 * then hands that same Sprite to every queued callback, and it uses the shared default sprite when
 * no texture was produced, so callers never receive null unless that default is also missing.
 */
using Assets.Lib.resource.LoadProgress;
using lib.callback;
using lib.resource;
using lib.singleton;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Lib.resource.ResourceItem
{
    public class ResourceItemSprite : AbsResourceItem<Sprite>
    {
        private string mSpriteName;

        private LoadProgressGroup<Sprite> mProgressGroup;

        public ResourceItemSprite(string _spriteName)
        {
            mSpriteName = _spriteName;
        }

        public override void CheckPathItem(string _path)
        {
        }

        protected override void RealStartLoad()
        {
            // ResourceManager keys its texture proxies by this full string, so each sprite name
            // shares one TextureProxy with any other request for the same path.
            ResourceManager.instance.GetResourceForTexture("LocalResource/Image/" + mSpriteName, OnGetTexture);
        }

        void OnGetTexture(ResourceProxy _resourceProxy)
        {
            var _texture2D = _resourceProxy.GetTexture();
            if (null != _texture2D)
            {
                // The rect covers the whole texture and the pivot is (0,0), the bottom-left
                // corner; for example a 256x128 texture gives Rect(0, 0, 256, 128).
                content = Sprite.Create(_texture2D, new Rect(0.0f, 0.0f, _texture2D.width, _texture2D.height),
                    new Vector2(0.0f, 0.0f));
            }

            OnLoadComplete();
        }

        public override Sprite content { get; set; }
        protected override void OnLoadComplete()
        {
            mLoadComplete = true;
            if (null == content)
            {
                // A missing texture falls back to the sprite loaded once from Resources
                // "defaultImg" by ResourceManager.GetDefaultSprite.
                content = ResourceManager.instance.GetDefaultSprite();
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
