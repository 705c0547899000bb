/*
 * Shows a circle under a role by loading a prefab by name and attaching it under a given container
 * transform, or on the MapItemOn layer when there is none. Position and visibility set before the
 * asynchronous load finishes are stored and applied in OnGetGameObject, so callers may configure
 * the circle in any order. The container is only used if it is set before the load completes.
 */
namespace Assets.Lib.Fight.GameItem.Role
{
	using lib.callback;
	using lib.exportConfig;
	using lib.resource;
	using lib.singleton;
	using lib.utils;
	using lib.view;
	using UnityEngine;
	using WELDAREX.UI.Component.Data;

	public class ShadowCircle
	{
		public ShadowCircle()
		{
		}

		public void SetContainer(Transform _container)
		{
			this.mContainer = _container;
		}

		private void OnGetGameObject(ResourceProxy _proxy)
		{
			if (this.mDestroyed)
			{
				return;
			}
			Debug.LogWarning("加载脚底光圈成功：" + _proxy.GetResPath());
			// A load whose path no longer matches mPrefabName was requested for an earlier name
			// and is dropped.
			if (_proxy.GetResPath() != this.mPrefabName)
				return;
			Debug.LogWarning("显示脚底光圈");
			this.mObj = _proxy.GetGameObject();
			if (this.mContainer != null)
			{
				LayerManager.instance.AddItemToParent(this.mObj, this.mContainer, true);
			}
			else
			{
				LayerManager.instance.AddItemToLayer(this.mObj, Layer.MapItemOn, true);
			}
			this.SetLocationPosition(this.mPosition);
			this.SetVisible(this.mVisible);
		}

		public void SetLocationPosition(Vector3 _position)
		{
			this.mPosition = _position;
			if (this.mObj != null)
			{
				this.mObj.transform.localPosition = this.mPosition;
			}
		}

		public void SetPrefabName(string _prefabName)
		{
			// Repeating the current name does nothing. Otherwise the old object is destroyed
			// first, and an empty or null name leaves the circle with no object.
			if (this.mPrefabName == _prefabName)
				return;
			if (this.mObj != null)
			{
				Object.Destroy(this.mObj);
				this.mObj = null;
			}
			this.mPrefabName = _prefabName;
			if (!string.IsNullOrEmpty(this.mPrefabName))
			{
				ResourceManager.instance.GetResourceForPrefab(this.mPrefabName, new Callback<ResourceProxy>(this.OnGetGameObject));
			}
		}

		public void SetType(int _type)
		{
		}

		public void SetSize(float _size)
		{
		}

		public void SetColor(Color _color)
		{
		}

		public void Show()
		{
			this.SetVisible(true);
		}

		public void Hide()
		{
			this.SetVisible(false);
		}

		public void SetVisible(bool _visible)
		{
			this.mVisible = _visible;
			if (this.mObj != null)
			{
				this.mObj.SetActive(this.mVisible);
            }
		}

		public void Destroy()
		{
			// Marks the circle destroyed so that a load still in flight is ignored when it
			// completes.
			this.mDestroyed = true;
			if (this.mObj != null)
			{
				Object.Destroy(this.mObj);
			}
		}

		private GameObject mObj;

		private string mPrefabName;

		private Vector3 mPosition;

		private int mType;

		private bool mDestroyed;

		private Transform mContainer;

		private global::Lib.Role.TeamHalo mTeamHalo;

		private bool mVisible = true;
	}
}
