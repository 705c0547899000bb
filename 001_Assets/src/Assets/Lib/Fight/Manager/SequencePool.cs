/*
 * Pools the sprite meshes and sequence views that fight effects show, so they are reused rather
 * than built again. Sprite meshes are pooled per image path, while sequence views share one stack.
 * Every object handed out is parented under the Container3D layer, so LayerManager must have that
 * layer registered before any get call. Objects return to their pool through the matching Recycle
 * method.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Lib.Fight.Effect;
using lib.view;
using Lib.Role;
using Lib.Define;

namespace Assets.Lib.Fight.Manager
{
	public class SequencePool {
        // Sprite对象池
        protected static Dictionary<string, Stack<SpriteMesh>> mSpriteMeshPool = new Dictionary<string, Stack<SpriteMesh>>();
		/// <summary>
		/// A pooled mesh is only Reset, so _isSprite matters only when a new mesh is built; the
		/// image path is stored as its key so that RecycleSpriteMesh can find the right stack.
		/// </summary>
		public static SpriteMesh GetSpriteMesh(string _imagePath, bool _isSprite = true){
            if (!mSpriteMeshPool.ContainsKey(_imagePath)) {
                // Creating the stack on first request is what lets RecycleSpriteMesh accept this
                // path later.
                mSpriteMeshPool.Add(_imagePath, new Stack<SpriteMesh>());
            }
            Stack<SpriteMesh> poolStack = mSpriteMeshPool[_imagePath];
            if (poolStack.Count > 0) {
                SpriteMesh sprite = poolStack.Pop();
                sprite.Reset();
                sprite.SetParent(LayerManager.instance.GetLayer(Layer.Container3D).transform);
                return sprite;
            }
            SpriteMesh spriteMesh = new SpriteMesh();
            spriteMesh.InitDefault();
            spriteMesh.key = _imagePath;
            if (_isSprite) {
                spriteMesh.SetSprite(_imagePath);
            } else {
                spriteMesh.SetTexture(_imagePath);
            }
            // 剩余的层都放到Container层下
            spriteMesh.SetParent(LayerManager.instance.GetLayer(Layer.Container3D).transform);
            return spriteMesh;
        }

		public static void RecycleSpriteMesh(SpriteMesh _sprite){
            string key = _sprite.key;
            // A key with no stack means the mesh never came from GetSpriteMesh, so it is logged
            // and left out of the pool.
            if (!mSpriteMeshPool.ContainsKey(key)) {
                Debug.LogError("SpriteUrlError:" + key);
                return;
            }
            _sprite.Clear();
            Stack<SpriteMesh> poolStack = mSpriteMeshPool[key];
            poolStack.Push(_sprite);
        }

        // 序列帧对象池
        protected static Stack<AbsSequenceView> mSequenceStack = new Stack<AbsSequenceView>();
        /// <summary>
        /// All pooled sequence views come from one stack with no per-path key, so a reused view is
        /// Reset and then keeps nothing from its earlier use.
        /// </summary>
        public static AbsSequenceView GetSequence() {
            if (mSequenceStack.Count > 0) {
                AbsSequenceView sequence = mSequenceStack.Pop();
                sequence.SetParent(LayerManager.instance.GetLayer(Layer.Container3D).transform);
                sequence.Reset();
                return sequence;
            }
            AbsSequenceView _sequence = new AbsSequenceView();
            _sequence.SetParent(LayerManager.instance.GetLayer(Layer.Container3D).transform);
            _sequence.InitDefault();
            return _sequence;
        }

        /// <summary>
        /// Always builds a fresh view from the tail prefab and never takes one from the stack; it
        /// stores the image path as the key but does not call InitDefault.
        /// </summary>
        public static AbsSequenceView GetSequenceWithTail(string _imagePath) {
            AbsSequenceView sequence = new AbsSequenceView();
            sequence.SetParent(LayerManager.instance.GetLayer(Layer.Container3D).transform);
            sequence.InitGameObject("GameObject/SpriteMeshWithTail");
            sequence.key = _imagePath;
            return sequence;
        }

        public static void RecycleSequence(AbsSequenceView _absSequenceView) {
            _absSequenceView.Clear();
            // Any view passed here goes into the shared stack, including views that
            // GetSequenceWithTail created.
            mSequenceStack.Push(_absSequenceView);
        }
    }

    public class GetSequenceCallback
    {
        /// <summary>
        /// Pairs an image path with a callback that receives a GameObject.
        /// </summary>
        public string imagePath;

        public lib.callback.Callback<GameObject> callback;

    }
}
