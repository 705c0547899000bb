/*
 * Carries one bullet's flight state: shooter and weapon, damage, pierce, life time and separate
 * logic and display MoveData. OnBulletHit ends the bullet, runs the hit handling once and freezes
 * both move states, while MoveBack snaps both states to a hit point.
 */
using System.Collections.Generic;
using Lib.Fight.action;
using Lib.Define;
using UnityEngine;
using lib.Data;
using lib.exportConfig;

namespace lib.Data
{
	public class BulletData : IActionData
	{
		public int bulletID{
			get;
			set;
		}
		
		public UnityEngine.Vector3 emitterPosition{
			get;
			set;
		}
		
		public int weaponId;
		
		public float face;
		
		public int totalLifeTime = 2000;
		public int lifeTime = 2000;

        public float range = 0.2f;
        public float size = 1;

        public string stopEffect {
			get;
			set;
		}

		public string natureStopEffect {
			get;
			set;
		}

        public MoveData logicMoveData;
		public MoveData displayMoveData;
		
		public int shooterId;

		public int damage {
			get;
			set;
		}

		public int pierce {
			get;
			set;
		}

		public float speed {
			get;
			set;
		}

		public float faceOffset;
		
		bool m_end;
		
		public BulletData(int _shooterId, int _weaponId)
		{
			weaponId = _weaponId;
			shooterId = _shooterId;
		}
		
		public bool end {
			get {
				return m_end;
			}

			set {
				m_end = value;
			}
		}

		public UnityEngine.Vector3 positionOffset = new UnityEngine.Vector3 (0, -0.5f, 0);
		public float distance;
		public Vector2 distanceOffset = Vector2.zero;

		public bool StopCheck {
			get;
			set;
		}

		public List<int> subEmitterOnHit;

		public string prefab;
		public string hitEffect;

		public bool hit {
			get;
			set;
		}

        /// <summary>
        /// Repeat calls only re-zero the life time and re-stop; the hit flag lets
        /// BulletHit.OnBulletBoom run on the first call only. Both MoveData must be set before this
        /// runs.
        /// </summary>
        public void OnBulletHit()
        {
            if (lifeTime > 0)
            {
                lifeTime = 0;
            }

            //因为OnHit会调用多次
            if (!hit)
            {
                BulletHit.OnBulletBoom(this);
            }
            hit = true;
            m_end = true;
            displayMoveData.StopMove(true);
            logicMoveData.StopMove(true);
        }

		/// <summary>
		/// Sets both positions to the same point; StopMove does not block this, since it only gates
		/// ResetData and Update.
		/// </summary>
		public void MoveBack (Vector3 _hitPoint)
		{
			displayMoveData.position = _hitPoint;
			logicMoveData.position = _hitPoint;
		}
	}
}
