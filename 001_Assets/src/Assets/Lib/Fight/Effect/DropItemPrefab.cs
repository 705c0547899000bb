/*
 * Prefab-based view for a dropped item, loaded asynchronously through ResourceManager. Position
 * and scale set before the load finishes are cached and applied in OnGetPrefab. Alpha, color and
 * tilt are ignored, and the child named box spins on its own each frame.
 */
using UnityEngine;
using Lib.Fight.Data;
using lib.resource;
using lib.singleton;
using lib.callback;
using lib.view;
using Assets.Lib.Fight.Effect;
using lib.utils;

namespace Assets.Lib.Fight.Effect
{
    public class DropItemPrefab : IDropItemView
    {
        private GameObject mPrefab;
        private GameObject mBox;
        /// <summary>
        /// Set by Destroy, so a load that completes afterwards is discarded instead of being placed
        /// in the scene.
        /// </summary>
        private bool mIsDestroy=false;
        private Vector3 mPosition=Vector3.zero;
    	private float mScale=1;
        public DropItemPrefab(string _prefabName)
        {
            ResourceManager.instance.GetResourceForPrefab(_prefabName,new Callback<ResourceProxy>(OnGetPrefab));  
        }
        /// <summary>
        /// Places the loaded object on the 3D container layer, then replays the cached position and
        /// scale.
        /// </summary>
        void OnGetPrefab(ResourceProxy _proxy)
        {
            if (mIsDestroy)
            {
                return;
            }
            mPrefab = _proxy.GetGameObject();
            LayerManager.instance.AddItemToLayer(mPrefab, Layer.Container3D, true);
			SetPosition(mPosition);
			SetScale(mScale);
            mBox = mPrefab.transform.FindChild("box").gameObject;
        }

        public void SetAlpha(float _alpha)
        {
        }

        public void SetColor(Color _color)
        {
        }

        public void SetPosition(Vector3 _position)
        {
            mPosition = _position;
            if (mPrefab != null)
            {
                mPrefab.transform.localPosition = mPosition;
            }
        }

        public void SetScale(float _scale)
        {
            mScale = _scale;
			if (mPrefab != null)
			{
				mPrefab.transform.localScale = new Vector3(_scale, _scale, _scale);
			}
        }
        public void OnNatureFrame(int _deltaTime)
        {
            if (mBox != null)
            {
                // Spins the box child about its Y axis at 90 degrees per second, e.g. a 500 ms
                // frame adds 45 degrees.
                mBox.transform.eulerAngles = new Vector3(mBox.transform.eulerAngles.x,mBox.transform.eulerAngles.y + (_deltaTime / 1000f)*90f, mBox.transform.eulerAngles.z);
            }
            
        }

        public void SetEulerAngles(Vector3 _angle)
        {
        }

        /// <summary>
        /// If the load is still pending, only the flag is set and OnGetPrefab drops the result when
        /// it arrives.
        /// </summary>
        public void Destroy()
        {
            mIsDestroy = true;
            if (mPrefab != null)
            {
                GameObject.Destroy(mPrefab);
            }
        }
    }
}
