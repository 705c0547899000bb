/*
 * Owns every live bullet. Fire gives each bullet a rising id and adds it to an update list. The
 * logic, display and nature ticks pass a speed-adjusted delta to each bullet in turn. SubEmitter
 * reuses one shared EmitterAction and EmitterData to launch secondary weapons from a bullet or
 * from a given point. Init must run before any other call, because it creates the list and the
 * shared emitter objects.
 */
using lib;
using lib.Data;
using lib.singleton;
using lib.utils;
using Lib.DebugUtils;
using Lib.Define;
using Lib.List;
using Lib.Role;
using UnityEngine;
using WELDAREX.UI.Component.Data;

namespace lib.Manager
{
    public class BulletManager : Singleton<BulletManager>, ITick
    {
        private int m_bulletId;
        private ListForUpdate<Bullet> m_bullets;
        private EmitterAction m_subEmitterAction;
        private EmitterData m_subEmitterData;
        public void Init()
        {
            m_bulletId = 0;
            m_subEmitterAction = new EmitterAction();
            m_subEmitterData = new EmitterData();
            m_bullets = new ListForUpdate<Bullet>();
        }
        public void OnLogicFrame(int _deltaTime)
        {
            FightLog.StartPath("BulletLogic");
            TimeUtils.GetStartTime(ProfilerTime.BulletMgr);
            _deltaTime = GlobalDefine.ChangeSpeedTime(_deltaTime);
            // isUpdate stays raised for the whole pass, so any Add or Remove call a bullet makes
            // during its tick goes through ListForUpdate with the flag set.
            m_bullets.isUpdate = true;
            var list = m_bullets.list;
            for (int i = 0; i < list.Count; i++)
            {
                list[i].OnLogicFrame(_deltaTime);
            }
            m_bullets.isUpdate = false;
            ProfilerTime.BulletMgrTime = TimeUtils.GetDeltaTime(ProfilerTime.BulletMgr);
            FightLog.EndPath();
        }
        public void OnDisplayFrame(int _deltaTime)
        {
            _deltaTime = GlobalDefine.ChangeSpeedTime(_deltaTime);
            m_bullets.isUpdate = true;
            var list = m_bullets.list;
            for (int i = 0; i < list.Count; i++)
            {
                list[i].OnDisplayFrame(_deltaTime);
            }
            m_bullets.isUpdate = false;
        }
        public void OnNatureFrame(int _deltaTime)
        {
            _deltaTime = GlobalDefine.ChangeSpeedTime(_deltaTime);
            m_bullets.isUpdate = true;
            var list = m_bullets.list;
            for (int i = 0; i < list.Count; i++)
            {
                list[i].OnNatureFrame(_deltaTime);
            }
            m_bullets.isUpdate = false;
        }
        public void OnDisplayFrameEnd()
        {
        }
        public void Fire(BulletData _bulletData)
        {
            // Ids start at 1 after Init or ClearBullets and rise by one with each shot.
            m_bulletId++;
            _bulletData.bulletID = m_bulletId;
            m_bullets.Add(new Bullet(_bulletData));
        }
        public void SubEmitter(int _weaponId, BulletData _bulletData)
        {
            // A weapon id of zero or less means there is no secondary weapon.
            if (_weaponId <= 0)
                return;
            m_subEmitterData.SetWeapon(_weaponId);
            // After SetWeapon, weaponId is overwritten with the parent bullet's weapon id. The
            // other overload keeps whatever weaponId SetWeapon left.
            m_subEmitterData.weaponId = _bulletData.weaponId;
            m_subEmitterAction.Fire(m_subEmitterData, _bulletData.shooterId, _bulletData.face, _bulletData.logicMoveData.position);
        }
        public void SubEmitter(int _weaponId, int _shooterId, Vector3 _position, float _face)
        {
            if (_weaponId <= 0)
                return;
            m_subEmitterData.SetWeapon(_weaponId);
            m_subEmitterAction.Fire(m_subEmitterData, _shooterId, _face, _position);
        }
        public void RemoveBullet(Bullet _bullet)
        {
            m_bullets.Remove(_bullet);
        }
        public void ClearBullets()
        {
            // Resets the id counter and calls Destroy on each bullet. This loop does not itself
            // take any bullet out of m_bullets.
            m_bulletId = 0;
            m_bullets.isUpdate = true;
            var list = m_bullets.list;
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Destroy();
            }
            m_bullets.isUpdate = false;
        }
    }
}
