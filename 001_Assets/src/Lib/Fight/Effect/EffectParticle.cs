/*
 * Manages one pooled particle GameObject with a lifetime in seconds. SetUrl requests the object
 * from GameObjectPool, and the callback keeps it only if the URL still matches and Clear has not
 * run; otherwise the object goes back. Parent, position and angles can be set before or after the
 * object arrives, because AddToStage runs on both paths and does nothing while the object is null.
 * When the countdown reaches zero, EffectManager is asked to remove the effect.
 */
using WELDAREX.UI.Component.Data;
using lib;
using UnityEngine;
using lib.resource;
using UnityEngine.UI;
using lib.Manager;
using lib.view;
using lib.callback;
using lib.singleton;
using Assets.Lib.Fight.Manager;

namespace Lib.Fight.Effect
{
	public class EffectParticle : IPool, ITick, INatureAnimation, ILogicItem
	{
		private GameObject mGameObject = null;
		private Transform mParent = null;
		private Vector3 mPosition;
		private bool mResetEulerAngles;
		private Vector3 mEulerAngles;
		private float mTime;
		/// <summary>
		/// Clear sets this and Reset clears it; it tells a late pool callback that the effect is
		/// already gone.
		/// </summary>
		private bool mIsRecycled;

		private string mUrl = string.Empty;


		#region 编辑区

		public void SetTime(float _value)
		{
			mTime = _value;
		}

		public void SetUrl(string _url)
		{
			mUrl = _url;
			// Changing mUrl makes any earlier request be sent back to the pool when it arrives.
			mGameObject = null;
			GameObjectPool.GetGameObject(_url, OnGetGameObject);
		}

		private void OnGetGameObject(string _path, GameObject _obj)
		{
			if (mUrl != _path)
			{
				GameObjectPool.Recycle(_path, _obj);
				return;
			}

			if (mIsRecycled)
			{
				// Schedules the return through DelayerManager instead of recycling here.
				Singleton<DelayerManager>.instance.AddDelayer(0, () =>
				{
					GameObjectPool.Recycle(mUrl, _obj);
				}, 1);
				return;
			}

			mGameObject = _obj;
			mGameObject.SetActive(true);
			AddToStage();
		}

		public void OnNatureFrame(int _deltaTime)
		{
			// Counts down in seconds using Time.deltaTime; _deltaTime is ignored.
			mTime -= Time.deltaTime;
			if (mTime <= 0)
			{
				Singleton<EffectManager>.instance.RemoveParticleEffect(this);
			}
		}

		public void SetLocalEulerAngles(bool _resetEulerAngles, Vector3 _eulerAngles)
		{
			// This does not call AddToStage, so it takes effect only if called before
			// SetLocalPosition or before the object arrives.
			mResetEulerAngles = _resetEulerAngles;
			mEulerAngles = _eulerAngles;
		}

		public void SetLocalPosition(Vector3 _position, Transform _parent)
		{
			mPosition = _position;
			mParent = _parent;
			AddToStage();
		}

		private void AddToStage()
		{
			if (mGameObject == null)
			{
				return;
			}
			if (mParent == null)
			{
				Singleton<LayerManager>.instance.AddItemToLayer(mGameObject, Layer.Container3D, true);
			}
			else
			{
				// The parent is set before the angles and position so those values are local to
				// the new parent.
				mGameObject.transform.parent = mParent;
			}
			if (mResetEulerAngles)
			{
				mGameObject.transform.localEulerAngles = mEulerAngles;
			}
			mGameObject.transform.localPosition = mPosition;
		}

		public virtual void OnDisplayFrame(int _deltaTime)
		{
		}
		public virtual void OnLogicFrame(int _deltaTime)
		{
		}
		public virtual void OnDisplayFrameEnd()
		{
		}

		public void Reset()
		{
			mIsRecycled = false;
		}

		public void Clear()
		{
			mIsRecycled = true;
			if (mGameObject != null)
			{
				GameObjectPool.Recycle(mUrl, mGameObject);
			}
			mGameObject = null;
		}

		#endregion
	}
}
