/*
 * Runs one bullet from creation to recycling. The constructor registers paired logic and display
 * MoveData with MoveManager and a BulletHit action with ActionManager. It sets facing, start
 * position and velocity, then asks GameObjectPool for the prefab. Logic frames count lifeTime
 * down, freeze the bullet when blocked or expired, play one stop effect, and pass hit and end to
 * the effects. Nature frames move and rotate the GameObject. After lifeTime passes zero by the
 * longest effect time, Destroy unregisters everything and recycles the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lib.Data;
using lib.Manager;
using lib.singleton;
using lib.utils;
using lib.view;
using UnityEngine;
using Lib.Fight.action;
using Lib.Effect;
using Lib.Fight.Effect;
using Lib.Fight.Data;
using lib.callback;
using Assets.Scripts.Scene;

namespace Lib.Role
{
    public class Bullet
    {
        private GameObject m_gameObject;
        private BulletData m_data;
        private List<AbsBulletEffect> m_bulletEffects;
        /// <summary>
        /// Largest AbsBulletEffect time, used to keep the bullet alive after lifeTime expires.
        /// </summary>
        private int m_trailTime;
        /// <summary>
        /// Set once by Destroy; every later frame and pool callback is ignored.
        /// </summary>
        private Boolean m_destroy;

        private Vector3 m_displayPosition = Vector3.zero;
        /// <summary>
        /// Starts at MaxValue so the first nature frame always applies a rotation.
        /// </summary>
        private float m_face = float.MaxValue;
        private BulletHit hitAction;

        private String m_prefab;
       
       
        private Vector3 m_origionPos;

        

        public Bullet(BulletData _data )
        {
            m_data = _data;
            // lifeTime counts down from totalLifeTime and goes negative while trail effects
            // finish.
            m_data.lifeTime = m_data.totalLifeTime;
            m_prefab = _data.prefab;
            m_data.logicMoveData = new MoveData();
            m_data.logicMoveData.stopWhenBlock = true;
            m_data.logicMoveData.mark = m_data.bulletID;
            m_data.displayMoveData = new MoveData();
            m_data.displayMoveData.stopWhenBlock = true;

            m_data.logicMoveData.isBlockSmootchMove = false;
            m_data.displayMoveData.isBlockSmootchMove = false;
            m_data.logicMoveData.blockList = new List<int>();
            // Both move data sets stop at Normal blocks.
            m_data.logicMoveData.blockList.Add((int)BlockType.Normal);
            m_data.displayMoveData.blockList = new List<int>();
            m_data.displayMoveData.blockList.Add((int)BlockType.Normal);
            m_data.logicMoveData.walkAction = new WalkAction();
            // Logic and display movement share one WalkAction instance.
            m_data.displayMoveData.walkAction = m_data.logicMoveData.walkAction;
            MoveManager.instance.AddMoveData(m_data.logicMoveData, m_data.displayMoveData);

            // Overwritten by SetSpeed with faceOffset added.
            SetStartFace(m_data.face);
            SetSpeed();

            hitAction = new BulletHit();
            hitAction.SetData(m_data);
            ActionManager.instance.AddAction(hitAction);

           // Loading may complete later; OnGetGameObject must handle a bullet that was already
           // destroyed.
           GameObjectPool.GetGameObject(m_prefab, OnGetGameObject);

        }

        protected void OnGetGameObject(String _path, GameObject _obj)
        {
            // An object for a different prefab path goes straight back to the pool.
            if(m_prefab != _path)
            {
                GameObjectPool.Recycle(_path, _obj);
                return;
            }

            // The bullet was destroyed before the object arrived, so the object is recycled
            // without use.
            if (m_destroy)
            {
                if (_obj != null)
                {                  
                    GameObjectPool.Recycle(m_prefab, _obj);
                }
                return;
            }

            m_gameObject = _obj;
            if (m_gameObject != null)
            {
                m_gameObject.SetActive(true);
                LayerManager.instance.AddItemToLayer(m_gameObject, lib.view.Layer.Container3D, true);
                m_gameObject.transform.localPosition = Vector3.zero;
            }
            InitEffects();
            // Zero-delta frames hand the new effects the current state right away.
            OnLogicFrame(0);
            OnNatureFrame(0);
        }

        protected void InitEffects()
        {
            m_bulletEffects = new List<AbsBulletEffect>();
            m_bulletEffects.AddRange(m_gameObject.GetComponentsInChildren<AbsBulletEffect>());
            for (int i = 0; i < m_bulletEffects.Count; ++i)
            {
                m_bulletEffects[i].SetBulletData(m_data);
                // Keeps the longest effect time as the trail time.
                m_trailTime = Mathf.Max((int)m_bulletEffects[i].time, m_trailTime);
            }
        }

        public MoveData GetDisplayMoveData()
        {
            return m_data.displayMoveData;
        }

        public MoveData GetLogicMoveData()
        {
            return m_data.logicMoveData;
        }


        public void SetStartFace(float _value)
        {
            m_data.logicMoveData.face = m_data.logicMoveData.faceTo = _value;
            m_data.displayMoveData.face = m_data.displayMoveData.faceTo = _value;
        }

        public void SetStartPosition(Vector3 _position)
        {
            m_data.logicMoveData.position.x = _position.x;
            m_data.logicMoveData.position.y = _position.y;
            m_data.logicMoveData.position.z = _position.z;
            m_data.displayMoveData.position.x = _position.x;
            m_data.displayMoveData.position.y = _position.y;
            m_data.displayMoveData.position.z = _position.z;
            m_displayPosition.x = _position.x; 
            m_displayPosition.y = _position.y;
            m_displayPosition.z = _position.z;
            m_origionPos = _position;
        }

        public void SetSpeed()
        {
            var speedValue = m_data.speed;
            // The start point is offset from emitterPosition along the face by (1 +
            // distanceOffset.x, distanceOffset.y).
            SetStartPosition(m_data.emitterPosition + PositionUtils.GetPositionByFace(m_data.face, new Vector3(1 + m_data.distanceOffset.x, m_data.distanceOffset.y, 0)));
            // The visual face includes faceOffset, while the velocity on the next line uses
            // m_data.face alone.
            SetStartFace(m_data.faceOffset + m_data.face);
            m_data.logicMoveData.speed = PositionUtils.GetPositionByFace(m_data.face, new Vector3(speedValue, 0, 0));
            m_data.displayMoveData.speed.x = m_data.logicMoveData.speed.x;
            m_data.displayMoveData.speed.y = m_data.logicMoveData.speed.y;
            m_data.displayMoveData.speed.z = m_data.logicMoveData.speed.z;
        }

        /// <summary>
        /// Ensures only one of stopEffect (blocked) or natureStopEffect (expired) plays.
        /// </summary>
        private Boolean mHasPlayStopEffect = false;

        private bool mHasSetHalfSpeed = false;

        public void OnLogicFrame(Int32 _deltaTime)
        {
            if(m_destroy)
            {
                return;
            }
            m_data.lifeTime -= _deltaTime;
            

            // When blocked, the display position snaps to the logic position and logic speed drops
            // to zero.
            if (m_data.logicMoveData.isBlock)
            {
                Vector3 pos = m_data.logicMoveData.position;
                m_data.displayMoveData.position.x = pos.x;
                m_data.displayMoveData.position.y = pos.y;
                m_data.displayMoveData.position.z = pos.z;
                m_data.logicMoveData.speed.x = 0;
                m_data.logicMoveData.speed.y = 0;
                m_data.logicMoveData.speed.z = 0;
                // Skipped once the bullet has ended.
                if (!mHasPlayStopEffect && !m_data.end )
                {
                    mHasPlayStopEffect = true;
                    EffectManager.instance.AddBulletStopEffect(m_data.stopEffect, m_data.logicMoveData.position, m_data.logicMoveData.face);
                }

            }

            // When lifetime runs out, the bullet freezes the same way and plays the natural stop
            // effect, unless a stop effect already played.
            if (m_data.lifeTime <= 0)
            {
                if (!mHasPlayStopEffect && !m_data.end)
                {
                    mHasPlayStopEffect = true;
                    EffectManager.instance.AddBulletStopEffect(m_data.natureStopEffect, m_data.logicMoveData.position, m_data.logicMoveData.face);
                }
                Vector3 pos = m_data.logicMoveData.position;
                m_data.displayMoveData.position.x = pos.x;
                m_data.displayMoveData.position.y = pos.y;
                m_data.displayMoveData.position.z = pos.z;
                m_data.logicMoveData.speed.x = 0;
                m_data.logicMoveData.speed.y = 0;
                m_data.logicMoveData.speed.z = 0;
            }

            if (m_bulletEffects != null && m_bulletEffects.Count > 0 )
            {
                // The first effect's isStop stands for all of them, so hit handling runs once.
                if(m_data.hit && !m_bulletEffects[0].isStop)
                {
                    for (var i = 0; i < m_bulletEffects.Count; ++i)
                    {
                        m_bulletEffects[i].Stop();
                        m_bulletEffects[i].SetHitPosition(m_data.displayMoveData.position);
                    }
                }
                for (var i = 0; i < m_bulletEffects.Count; ++i)
                {
                    m_bulletEffects[i].OnLogicFrame(_deltaTime);
                }
            }
            if (m_data.lifeTime <= 0 )
            {
                // end is set once and every effect is told to start its end fade.
                if (!m_data.end )
                {
                    m_data.end = true;
                    if(m_bulletEffects != null)
                    {
                        for (var i = 0; i < m_bulletEffects.Count; ++i)
                        {
                            m_bulletEffects[i].SetEffectEnd();
                        }
                    }
                }
                // Example: trail time 300 destroys the bullet once lifeTime reaches -300.
                if( m_trailTime + m_data.lifeTime <= 0)
                {
                    Destroy();
                }
            }

           
            
        }

        public void OnDisplayFrame(Int32 _deltaTime)
        {
        }

        public void OnNatureFrame(Int32 _deltaTime)
        {
            if (m_destroy)
            {
                return;
            }
            if (m_gameObject != null)
            {
                // Uses the position stored on the previous call; it is refreshed from the display
                // move data at the end of this method.
                m_gameObject.transform.localPosition = m_displayPosition;

                // Rotation is rewritten only when the face changes by more than 0.1.
                if (Mathf.Abs(m_face - m_data.displayMoveData.face) > 0.1f )
                {
                    m_face = m_data.displayMoveData.face;
                    m_gameObject.transform.localEulerAngles = new Vector3(0, 0, m_face);
                }
                
            }
            if (m_bulletEffects != null)
            {
                for (int i = 0; i < m_bulletEffects.Count; ++i)
                {
                    m_bulletEffects[i].OnNatureFrame(_deltaTime);
                }
            }
            var pos = m_data.displayMoveData.position;
            m_displayPosition.x = pos.x;
            m_displayPosition.y = pos.y;
            m_displayPosition.z = pos.z;
        }

        public void Destroy()
        {   
            // Repeated calls do nothing.
            if (m_destroy)
            {
                return;
            }
            m_destroy = true;
            BulletManager.instance.RemoveBullet(this as Bullet);
            ActionManager.instance.RemoveAction(hitAction);
            // Effects are reset before the object returns to the pool. Without an object yet, a
            // late arrival is recycled by OnGetGameObject.
            if (m_gameObject != null)
            {
                for (int i = 0; i < m_bulletEffects.Count; ++i)
                {
                    m_bulletEffects[i].Reset();
                }
                GameObjectPool.Recycle(m_prefab, m_gameObject);
            }
            // Both move data sets leave MoveManager.
            MoveManager.instance.RemoveMoveData(m_data.logicMoveData, m_data.displayMoveData);
        }

        public Int32 GetLifeTime()
        {
            // Can be negative while trail effects are still finishing.
            return m_data.lifeTime;
        }

        public BulletData GetData()
        {
            return m_data;
        }
    }
}
