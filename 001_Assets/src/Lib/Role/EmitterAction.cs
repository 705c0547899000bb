/*
 * Turns weapon settings into bullets and runs a shooter's weapons each frame. Fire spawns one
 * shot: it works out the spread pattern, shared random aim shifts and recoil offset, plays the
 * shot sound, and hands each BulletData to BulletManager. OnLogicFrame runs for each shooter over
 * all its EmitterData, ticking cooldown, recoil decay and reload. It calls Fire when a weapon is
 * loaded, off cooldown and allowed to shoot. Turret and mine AIs call Fire directly with their own
 * EmitterData.
 */
using UnityEngine;


using lib.singleton;
using lib.utils;
using lib.Manager;
using lib.Data;
using lib.exportConfig;

using Lib.Fight.action;
using Lib.Role;

using Assets.Scripts.Data;
using Assets.Scripts.Scene;
using Assets.Scripts.UI.Game.AimPoint;
using Assets.Scripts.UI.Login;
using Lib.Define;
using Lib.DebugUtils;

namespace Lib.Role
{
    public class EmitterAction : AbsAction<Assets.Lib.Fight.Data.BattlePlayerData>
    {
        /// <summary>
        /// _face is in degrees. _shootId becomes the bullets' owner and decides whose sound plays.
        /// </summary>
        public void Fire(EmitterData _data, int _shootId, float _face, Vector3 _shooterPosition)
        {
            FightLog.StartPath("EmitterBullet");
            FightLog.Log("ShootId:", _shootId, "  Face:", _face, "  ShooterPosition:", _shooterPosition.x, ",", _shooterPosition.y, ",", _shooterPosition.z);

            // Index of the centre bullet: 3 bullets give 1, 4 give 1.5. angle is the width of one
            // slot when the ±angleRange cone is split evenly.
            float startAngle = (_data.emitterNum - 1) / 2f;
            float angle = (_data.angleRange * 2) / _data.emitterNum;

            float _size = _data.size;
            float _sizeRange = _data.sizeRange;

            // Size lost per step away from the centre. With 5 bullets and sizeRange 4, startAngle
            // is 2 and each step costs 2, so sizes run size, size+2, size+4, size+2, size. With 1
            // or 2 bullets the whole sizeRange is the step.
            float sizeDistribute = startAngle < 1 ? _sizeRange : _sizeRange / (int)startAngle;
            // A random shift within ±angleRange2, drawn once per call, so every bullet of the shot
            // moves together.
            float changeRange = RandomUtils.value * _data.angleRange2 * 2 - _data.angleRange2;
            // Recoil widens the jitter: recoid is a percentage between minOffset and maxOffset, so
            // min 2, max 10 and recoid 50 give 6. changeRange3 is then a shared random shift
            // within half of that either way.
            float changeRecoidRange = (_data.maxOffset - _data.minOffset) * _data.recoid / 100 + _data.minOffset;
            float changeRange3 = changeRecoidRange * (RandomUtils.value - 0.5f);
            if (_shootId == Singleton<LoginDataManager>.instance.playerId)
            {
                // 播放射击声音
                Singleton<PlayerManager>.instance.m_mainPlayer.PlaySound(_data.cfg.sound);
            }
            else
            {
                // Ids with no Player entry fire without sound.
                Player shootPlayer = Singleton<PlayerManager>.instance.GetPlayer(_shootId);
                if (shootPlayer != null)
                {
                    shootPlayer.PlaySound(_data.cfg.sound);
                }
            }
            for (int i = 0; i < _data.emitterNum; i++)
            {
                BulletData bullet = new BulletData(_shootId, _data.weaponId);
                bullet.stopEffect = _data.stopEffect;
                bullet.natureStopEffect = _data.natureStopEffect;
                bullet.emitterPosition = _shooterPosition;
                // Each bullet's speed varies within ±speedRange around baseSpeed.
                bullet.speed = _data.baseSpeed + RandomUtils.value * _data.speedRange * 2 - _data.speedRange;
                bullet.range = _data.bulletRange;
                bullet.damage = _data.damage;


                int lifeTime = _data.lifeTime;
                // A set distance overrides the configured lifetime: distance 10 at speed 0.02
                // gives 500, truncated to an int.
                if (bullet.speed > 0 && _data.distance > 0)
                {
                    lifeTime = (int)(_data.distance / bullet.speed);
                }

                bullet.totalLifeTime = lifeTime;
                bullet.lifeTime = lifeTime;
                bullet.distance = _data.distance;

                // Mode 0 fans bullets evenly. Slots sit at angle*(i+0.5) - angleRange, so with 3
                // bullets, angleRange 30 gives -20, 0 and 20, centred on the face. Bullets shrink
                // with distance from the centre index.
                if (_data.distribution == 0)
                {
                    bullet.face = _face + angle * (i + 0.5f) - _data.angleRange + changeRange + changeRange3;
                    bullet.size = _size + _sizeRange - sizeDistribute * (int)Mathf.Abs(startAngle - i);
                }
                else if (_data.distribution == 1)
                {
                    // Mode 1 scatters each bullet anywhere in the cone, with a size between size
                    // and size+sizeRange.
                    float d2 = RandomUtils.value * _data.angleRange * 2 - _data.angleRange;
                    bullet.face = _face + d2 + changeRange + changeRange3;
                    bullet.size = _size + _sizeRange * RandomUtils.value;
                }
                else
                {
                    // Any other mode uses the mode-0 slots plus jitter within half a slot either
                    // way, and jitters size by up to half a step.
                    float d2 = RandomUtils.value * angle - angle / 2;
                    bullet.face = _face + (angle * (i + 0.5f) - _data.angleRange) + d2 + changeRange + changeRange3;
                    bullet.size = _size + _sizeRange - sizeDistribute * (int)Mathf.Abs(startAngle - i);
                    bullet.size += RandomUtils.value * sizeDistribute - sizeDistribute / 2;
                }
                bullet.prefab = _data.prefab;
                bullet.pierce = _data.pierce;
                bullet.subEmitterOnHit = _data.subEmitterOnHit;
                bullet.hitEffect = _data.hitEffect;
                bullet.distanceOffset = _data.distanceOffset;
                bullet.faceOffset = _data.faceOffset;

                Singleton<BulletManager>.instance.Fire(bullet);
            }

            FightLog.EndPath();
        }

        public override void OnLogicFrame(int _deltaTime)
        {

            // shootOnce overrides canShoot: shooting is allowed only while shootOnceTime, counted
            // down here, is above 0.
            bool canShoot = mData.canShoot;
            if (mData.shootOnce)
            {
                if (mData.shootOnceTime > 0)
                {
                    mData.shootOnceTime -= _deltaTime;
                    canShoot = true;
                }
                else
                {
                    canShoot = false;
                }
            }

            // 伪装状态禁止射击
            if (mData.stop == true)
            {
                canShoot = false;
            }
  
            foreach (EmitterData data in this.mData.emitterDataList)
            {
                // Cooldown and recoil decay run for every emitter each frame, both clamped at 0,
                // whether or not the emitter fires.
                data.curCountDown -= _deltaTime;
                if (data.curCountDown < 0)
                {
                    data.curCountDown = 0;
                }
                data.recoidCount -= _deltaTime * data.recoidRecover;
                if (data.recoidCount < 0)
                {
                    data.recoidCount = 0;
                }

                // Empty magazine: count down the reload and refill to cfg.BulletCount once it
                // reaches 0. The refill frame itself does not fire.
                if (data.restBullet <= 0)
                {
                    data.changeBulletTime -= _deltaTime;
                    if (data.changeBulletTime <= 0)
                    {
                        data.restBullet = data.cfg.BulletCount;
                    }
                }
                else
                {
                    // 敌人 主角 一样的射击频率


                    Singleton<StatisticManager>.instance.AddWeaponTime(mData.id, data.weaponId, _deltaTime);

                    _deltaTime = GlobalDefine.ChangeShootTime(_deltaTime);

                    if (data.curCountDown <= 0)
                    {
                        // Cooldown was clamped to 0 above, so a shot resets it to exactly
                        // emitterCD.
                        if (canShoot)
                        {
                            // 发射
                            data.curCountDown = data.curCountDown + data.emitterCD;
                            MoveData moveData = this.mData.logicMoveData;
                            Fire(data, mData.id, moveData.face, moveData.position);

                            // Each shot adds recoidAdd to the recoil count, capped at 100.
                            data.recoidCount += data.recoidAdd;
                            if (data.recoidCount > 100)
                            {
                                data.recoidCount = 100;
                            }

                            // 开枪效果
                            Player shootPlayer = Singleton<PlayerManager>.instance.GetPlayer(mData.id);
                            if (shootPlayer != null)
                            {
                                Singleton<EffectManager>.instance.AddFireEffect(shootPlayer.GetTransfrom(), 0, data.distanceOffset);
                            }

                            // Camera kick only for the local player, scaled from recoidAdd/100.
                            if (mData.id == Singleton<LoginDataManager>.instance.playerId)
                            {
                                Singleton<Lib.Fight.Manager.CameraController>.instance.OnShoot(data.recoidAdd / 100);
                            }



                            // Firing the last round starts the reload timer from cfg.ExchangeTime.
                            data.restBullet -= 1;
                            if (data.restBullet <= 0)
                            {
                                data.changeBulletTime = data.cfg.ExchangeTime;
                            }
                        }
                    }
                }

                // UI 显示更新
                if (mData.id == Singleton<LoginDataManager>.instance.playerId)
                {
                    // The aim-point UI is updated for the local player only, on every frame and
                    // for each emitter.
                    Singleton<AimPointManager>.instance.SetShootRecoid(data.recoid);
                    Singleton<AimPointManager>.instance.SetReloadTime(data.changeBulletTime, data.cfg.ExchangeTime);
                    Singleton<AimPointManager>.instance.SetBulletCount(data.restBullet);
                }

            }
        }


    }
}
