/*
 * Plays a compound hit effect. The constructor requests the prefab from the pool; when it arrives,
 * it is placed at the bullet's logic position and each AbsBulletEffect child receives the bullet
 * data and the target position. Nature frames tick the children until the longest child time has
 * passed, and then Destroy removes the item from EffectManager and recycles the prefab. m_destroy
 * makes late pool callbacks and repeated Destroy calls harmless.
 */
using System.Collections.Generic;
using lib.callback;
using lib.Data;
using lib.view;
using Lib.Effect;
using UnityEngine;
using WELDAREX.UI.Component.Data;
using lib.Manager;
using lib.singleton;

namespace Lib.Fight.Effect
{
	//复合特效
	public class HitEffectItem: ITick
	{
		BulletData m_bulletData;
		GameObject m_gameObject;
		private List<AbsBulletEffect> m_bulletEffects;
		private int m_time;
		private int m_curTime;

		string m_prefab;
		Vector3 m_hitPos;
		Vector3 m_targetPos;

		bool m_destroy = false;
		public HitEffectItem( BulletData _bulletData , Vector3 _targetPosition )
		{
			m_bulletData = _bulletData;
			m_prefab = m_bulletData.hitEffect;
			// The hit position is captured once, at construction.
			m_hitPos = _bulletData.logicMoveData.position;
			m_targetPos = _targetPosition;
			GameObjectPool.GetGameObject( m_prefab , OnGetGameObject );
		}

		private void OnGetGameObject( string _path , GameObject _obj )
		{
			if ( m_prefab != _path )
			{
				GameObjectPool.Recycle( _path , _obj );
				return;
			}
			// If Destroy ran before the object arrived, the object is sent straight back.
			if ( m_destroy )
			{
				if ( _obj != null )
				{
					GameObjectPool.Recycle( m_prefab , _obj );
				}
			}
			else
			{
				m_gameObject = _obj;
				m_gameObject.SetActive( true );
				Singleton<LayerManager>.instance.AddItemToLayer( m_gameObject , Layer.Container3D , true );
				InitEffects();
				// Ticks once at once; with no effect children m_time stays 0, so this first tick
				// destroys the item.
				OnLogicFrame( 0 );
				OnNatureFrame( 0 );
			}
		}

		protected void InitEffects()
		{
			m_gameObject.transform.localPosition = m_hitPos;
			m_bulletEffects = new List<AbsBulletEffect>();
			m_bulletEffects.AddRange( m_gameObject.GetComponentsInChildren<AbsBulletEffect>() );
			for ( int i = 0; i < m_bulletEffects.Count; i++ )
			{
				m_bulletEffects[ i ].SetBulletData( m_bulletData );
				m_bulletEffects[ i ].SetHitPosition( m_targetPos );

				// m_time is the longest child time, truncated: 300.7 and 500 give 500.
				m_time = Mathf.Max( (int)m_bulletEffects[ i ].time , m_time );
			}
		}

		public virtual void OnDisplayFrame( int _deltaTime )
		{
		}

		public virtual void OnLogicFrame( int _deltaTime )
		{
		}

		public virtual void OnNatureFrame( int _deltaTime )
		{
			if ( m_destroy )
			{
				return;
			}
			// m_curTime grows on every tick, including ticks before the prefab arrives; Destroy
			// does not return, so the children are still ticked on that frame.
			if ( m_curTime >= m_time )
			{
				Destroy();
			}
			if ( m_bulletEffects != null )
			{
				for ( int i = 0; i < m_bulletEffects.Count; i++ )
				{
					m_bulletEffects[ i ].OnNatureFrame( _deltaTime );
				}
			}
			m_curTime += _deltaTime;
		}

		public virtual void OnDisplayFrameEnd()
		{
		}


		/// <summary>
		/// 销毁内存和缓存对象
		/// </summary>
		public void Destroy()
		{
			if ( m_destroy )
			{
				return;
			}
			// The flag is set first so that repeated calls and late pool callbacks do nothing.
			m_destroy = true;
			// 删除特效
			Singleton<EffectManager>.instance.RemoveHitEffect( this );
			if ( m_gameObject != null )
			{
				GameObjectPool.Recycle( m_prefab , m_gameObject );
			}
		}
	}
}
