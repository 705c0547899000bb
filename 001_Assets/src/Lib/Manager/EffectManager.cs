/*
 * Keeps short-lived hit effects and particle effects in one update list and advances them only on
 * the nature tick. The Add helpers are fixed presets. Each passes a resource path, lifetime and
 * placement to AddParticleEffect, which checks the resource with GameObjectPool and builds the
 * EffectParticle. Init must run before any effect is added.
 */
using Assets.Lib.Fight.Effect;
using Lib.List;
using lib.singleton;
using Lib.Fight.Effect;
using System.Collections.Generic;
using UnityEngine;
using WELDAREX.UI.Component.Data;
using Assets.Lib.Fight.Data;
using lib.Data;
using lib.Manager;
using Lib.Define;

namespace lib.Manager
{
    public class EffectManager : Singleton<EffectManager>, ITick
    {
        private ListForUpdate<ITick> mEffectList;
        /// <summary>
        /// Only AddParticleEffect checks this cap; hit effects are added regardless.
        /// </summary>
        private int mMaxEffectNum = 200;
        public void Init()
        {
            mEffectList = new ListForUpdate<ITick>();
        }

        public void AddHitEffect(BulletData _bulletData,Vector3 _position)
        {
            HitEffectItem item = new HitEffectItem(_bulletData,_position);
            mEffectList.Add(item);
        }

        public void RemoveHitEffect(HitEffectItem _hitEffectItem)
        {
            mEffectList.Remove(_hitEffectItem); 
        }

        public void AddParticleEffect(string _url, float _lifeTime, Vector3 _position, Transform _transform = null, bool _setRotation = false,
            Vector3 _rotation=new Vector3())
        {
            // New particles are dropped, not queued, when the list is over the cap. Because the
            // test is greater-than, the list can reach 201 entries.
            if (mEffectList.list.Count > mMaxEffectNum)
            {
                return;
            }
            GameObjectPool.CheckBulletResource(_url);
            EffectParticle item = new EffectParticle();
            item.SetTime(_lifeTime);
            item.SetUrl(_url);
            item.SetLocalEulerAngles(_setRotation, _rotation);
            item.SetLocalPosition(_position,_transform);
            mEffectList.Add(item);
        }
        public void RemoveParticleEffect(EffectParticle _effectParticle)
        {
            // The particle is cleared before it leaves the list.
            _effectParticle.Clear();
            mEffectList.Remove(_effectParticle);
        }
        public virtual void OnDisplayFrame(int _deltaTime)
        {

        }

        public virtual void OnLogicFrame(int _deltaTime)
        {
            
        }
        public virtual void OnNatureFrame(int _deltaTime)
        {
            // isUpdate stays raised for the pass, so any Remove call made while effects tick goes
            // through ListForUpdate with the flag set.
            mEffectList.isUpdate = true;
            var list = mEffectList.list;
            for (int i = 0; i < list.Count; i++)
            {
                list[i].OnNatureFrame(_deltaTime);
            }
            mEffectList.isUpdate = false;
        }
        public virtual void OnDisplayFrameEnd()
        {
        }
        public void AddDieEffect(Vector3 _position)
        {
            AddParticleEffect("Bullets/guaiwusiwang", 0.5f, _position);
        }

        public void AddFireEffect(Transform _transform, float _rotation)
        {
            AddFireEffect(_transform,_rotation,Vector2.zero);
        }

        public void AddFireEffect(Transform _transform, float _rotation,Vector2 _offset)
        {
            if (_transform == null)
                return;
            // Passes position (0.5 + offset.x, offset.y, 0) together with the transform, and sets
            // rotation to zero.
            AddParticleEffect("Bullets/kaiqiang", 0.5f, new Vector3(0.5f+_offset.x, 0+_offset.y, 0),_transform,true,Vector3.zero);
        }

        public void AddHealEffect(Transform _transform)
        {
            if (_transform == null)
                return;
            AddParticleEffect("Bullets/jiaxue", 2f, Vector3.zero, _transform);
        }
        public void AddSpeedEffect(Transform _transform)
        {
            if (_transform == null)
                return;
            AddParticleEffect("Bullets/qianghua", 1f, new Vector3(0, -3, 0), _transform);
        }

        public void AddBulletStopEffect(string _effect,Vector3 _position,float _rotation)
        {
            // A null or empty effect name adds nothing. The given rotation is applied around z
            // only, at a world position with no parent.
            if (!string.IsNullOrEmpty(_effect))
            {
                AddParticleEffect(_effect, 0.5f, _position, null, true, new Vector3(0, 0, _rotation));
            }
        }
        public void AddEffect(string _effect, Vector3 _position, float _rotation, float _time)
        {
            if (!string.IsNullOrEmpty(_effect))
            {
                AddParticleEffect(_effect, _time, _position, null, true, new Vector3(0, 0, _rotation));
            }
        }

    }

}
