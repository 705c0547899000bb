/*
 * Manages a pooled halo mesh loaded from the TeamHalo prefab into the Container3D layer. Through
 * its IPool hooks, Clear hides it and marks it recycled, while Reset clears that mark, restores
 * scale 1 and shows it. Position and visibility set before the load arrives are stored and applied
 * in Init.
 */
namespace Lib.Role
{
	using Assets.Lib.Fight.Effect;
	using lib.callback;
	using lib.resource;
	using lib.singleton;
	using lib.utils;
	using lib.view;
	using UnityEngine;
	using WELDAREX.UI.Component.Data;

	public class TeamHalo : SpriteMesh, WELDAREX.UI.Component.Data.IPool
	{
		public TeamHalo()
		{
			ResourceManager.instance.GetResourceForPrefab("NewPrefab/TeamHalo", new Callback<ResourceProxy>(this.Init));
		}

		public void Init(ResourceProxy _resourceProxy)
		{
			this.m_gameObject = _resourceProxy.GetGameObject();
			// A load that yields no object leaves the halo without a GameObject, so later setters
			// only store their values.
			if (this.m_gameObject == null)
			{
				return;
			}
			// A halo cleared before its load finished starts inactive.
			this.m_gameObject.SetActive(!this.m_isRecycle);
		
			this.SetLocationPosition(this.mPosition);
			SetScale(1.0f);
			LayerManager.instance.AddItemToLayer(this.m_gameObject, Layer.Container3D, true);
			this.InitMesh(this.m_gameObject.GetComponent<MeshFilter>().mesh);
			this.SetVisible(this.mVisible);
		}

		public void SetLocationPosition(Vector3 _position)
		{
			this.mPosition = _position;
			if (this.m_gameObject != null)
			{
				this.m_gameObject.transform.localPosition = this.mPosition;
			}
		}

		protected override void SetVisible(bool _vis)
		{
			this.mVisible = _vis;
			if (this.m_gameObject != null)
			{
				this.m_gameObject.SetActive(this.mVisible);
			}
		}

		public void Reset()
		{
			this.m_isRecycle = false;
			SetScale(1.0f);
			this.Show();
		}

		public void Clear()
		{
			this.m_isRecycle = true;
			this.Hide();
		}

		private GameObject m_gameObject;

		private bool m_isRecycle;

		private Vector3 mPosition;
	}
}
