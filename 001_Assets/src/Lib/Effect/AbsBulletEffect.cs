/*
 * Base class for the visual parts of a bullet's prefab. Bullet collects every instance among the
 * prefab's children and hands each the BulletData. It then forwards logic and nature frames, a
 * Stop with the hit position when the bullet hits, SetEffectEnd when its lifetime runs out, and
 * Reset before recycling. Subclasses override the empty frame hooks.
 */
using System;
using UnityEngine;
using WELDAREX;
using WELDAREX.UI.Component.Data;
using lib.Data;

namespace Lib.Effect
{
    public class AbsBulletEffect : MonoBehaviour, ITick, INatureAnimation, ILogicItem, IDisplayItem
    {
        /// <summary>
        /// Bullet takes the largest time among its effects and delays destruction by that much
        /// after lifetime reaches zero.
        /// </summary>
        public Single time = 300;

        protected Vector3 m_displayPosition = new Vector3(0, 0, 0);
        protected Vector3 m_startPosition = new Vector3(0, 0, 0);

        /// <summary>
        /// m_end is set when the bullet's lifetime expires and m_stop when it hits. SetBulletData
        /// clears both so a pooled instance can be reused.
        /// </summary>
        protected Boolean m_end = false;
        protected Boolean m_stop = false;

        protected BulletData m_bulletData;

        public virtual void SetBulletData(BulletData _bulletData)
        {
            m_end = false;
            m_stop = false;
            m_bulletData = _bulletData;
            m_displayPosition = Vector3.zero;
        }

        public virtual void Reset()
        {

        }



        public virtual void Stop()
        {
            m_stop = true;
        }

        public Boolean isStop
        {
            get
            {
                return m_stop;
            }
        }

        public virtual void SetEffectEnd()
        {
            m_end = true;
        }

        public virtual void SetHitPosition(Vector3 _hitPos)
        {
            // Copied per component into m_displayPosition rather than assigned whole.
            m_displayPosition.x = _hitPos.x;
            m_displayPosition.y = _hitPos.y;
            m_displayPosition.z = _hitPos.z;
        }
        public virtual void OnDisplayFrame(Int32 _deltaTime)
        {

        }

        public virtual void OnLogicFrame(Int32 _deltaTime)
        {

        }

        public virtual void OnNatureFrame(Int32 _deltaTime)
        {

        }

        public virtual void OnDisplayFrameEnd()
        {

        }
    }
}
