/*
 * Runs a bullet's hit check on each logic frame. It sweeps from the previous logic position to the
 * current one, gets enemies in range from the enemy manager, orders them nearest-first for moving
 * bullets, and damages them in that order until the pierce rule stops the bullet. The previous
 * position starts at the emitter and carries over between frames.
 */
using System.Collections.Generic;
using Assets.Lib.Fight.Data.Player;
using Assets.Scripts.Data;
using Assets.Scripts.UI.RoleData;
using lib.Data;
using lib.Manager;
using lib.singleton;
using lib.utils;
using Lib.Role;
using UnityEngine;

namespace Lib.Fight.action
{
    public class BulletHit : AbsAction<BulletData>
    {
        /// <summary>
        /// Static, so every bullet shares one list. It is cleared at the start of each check and is
        /// only valid during that call.
        /// </summary>
        static List<HitResult> mHitTargetList = new List<HitResult>();

        private Vector3 mPrePosition;

        protected override void OnSetData()
        {
            mPrePosition = mData.emitterPosition;
        }
        public override void OnLogicFrame(int _deltaTime)
        {
            if(mData.StopCheck)
                return;
            Singleton<StatisticManager>.instance.SetCurWeapon(mData.shooterId,mData.weaponId);
            Vector3 currentPos = mData.logicMoveData.position;
            // 考虑子弹的体积，碰撞点向前方偏移半个范围
            currentPos = (currentPos - mPrePosition).normalized*mData.range/2 + currentPos;
            mHitTargetList.Clear();
            int mode = Singleton<PlayerDataManager>.instance.GetClientMode(mData.shooterId);
            float bulletAdd = 0;
            // Shooters whose client mode is 1 get one extra unit of hit radius.
            if (mode == 1)
            {
                bulletAdd = 1;
            }

            // The last argument is 0 for moving bullets and 1 for stationary ones.
            Singleton<EnemyManager>.instance.HitTestEnemy(mData.shooterId, mHitTargetList, mPrePosition, currentPos,mData.range + bulletAdd , mData.speed > 0 ? 0 : 1);
            
            // Moving bullets deal with the nearest target first, unless pierce is 2, in which case
            // the manager's order is kept.
            if (mData.speed > 0 && mData.pierce != 2)
                mHitTargetList.Sort(HitResult.Compare);
            
            for (int i = 0; i < mHitTargetList.Count; i++)
            {
                HitResult hitResult = mHitTargetList[i];
                IRole role = hitResult.target;

                bool continueHit = false;

                if (role != null)
                {
                    // Reads hp before and after, so hpDamage is the hp lost, positive when hp
                    // drops.
                    int preHp = role.Hp;
                    {
                        Vector3 checkPos = mPrePosition + hitResult.distance * mData.logicMoveData.speed.normalized;
                        role.Attacked(mData.damage,RoleType.Player, mData.shooterId, checkPos,
                            mData.logicMoveData.speed);
                    }
                    int hpDamage = preHp - role.Hp;
                    if (role.Hp > 0 && mData.pierce != 2)
                        continueHit = true;
                    
                    Singleton<StatisticManager>.instance.AddWeaponDamage(mData.shooterId, hpDamage);

                    if (!string.IsNullOrEmpty(mData.hitEffect))
                        Singleton<EffectManager>.instance.AddHitEffect(mData, role.position);

                    // With pierce 0 the bullet stops at the first target. With pierce 1 it stops
                    // at a target that survives and passes through targets it kills. With pierce 2
                    // it stops only at the last target in the list. Stopping fires OnBulletHit and
                    // moves the bullet back to the point where it met that target's radius.
                    if (continueHit || mData.pierce == 0 ||(i== mHitTargetList.Count-1 && mData.pierce == 2))
                    {
                        mData.OnBulletHit();
                        Vector3 hitPoint = PhysicsUtils.GetHitPoint(mPrePosition,mData.displayMoveData.position,role.position, role.data.range);
                        mData.MoveBack(hitPoint);
                        break;
                    }
                }
            }

            mPrePosition = mData.logicMoveData.position;

            // A blocked move also counts as a hit, even when no target was struck.
            if (mData.logicMoveData.isBlock == true)
            {
                mData.OnBulletHit();
            }

            if(mData.end)
                mData.StopCheck = true;
        }
    
        /// <summary>
        /// Fills the shared list with living roles the bullet touches, using a swept test for
        /// moving bullets and a point test at _pos otherwise.
        /// </summary>
        private void HitTest(IRole[] _roleList,Vector3 _pos)
        {
            int length = _roleList.Length;
            IRole role = null;
            HitResult hitRole = null;
            for (int i = 0; i < length; i++)
            {
                role = _roleList[i];
                if(role.Hp <= 0)
                    continue;
                if (mData.speed > 0)
                {
                    hitRole = PhysicsUtils.CheckHitTest(mPrePosition, _pos, role.position, mData.range, 0.5f, 0);
                }
                else
                {
                    hitRole = PhysicsUtils.CheckHitTest(_pos, _pos, role.position, mData.range, 0.5f, 1);
                }
                if (hitRole != null && hitRole.hit)
                {
                    hitRole.target = role;
                    mHitTargetList.Add(hitRole);
                }
            }
        }

        /// <summary>
        /// Fires each on-hit sub emitter in list order, from the given bullet.
        /// </summary>
        public static void OnBulletBoom(BulletData _bulletData)
        {
            for (int i = 0; i < _bulletData.subEmitterOnHit.Count; i++)
            {
                Singleton<BulletManager>.instance.SubEmitter(_bulletData.subEmitterOnHit[i], _bulletData);
            }
        }
    }
}
