/*
 * Holds the firing parameters of one weapon. SetWeapon reads a weapon config and the bullet config
 * named by its bulletType, converts their integers to floats, and resets the per-weapon runtime
 * counters. The two other SetWeapon overloads only resolve a config and forward to it. Until
 * SetWeapon runs, the fields keep their declared defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Lib.Fight.Effect;
using lib.config;
using lib.exportConfig;
using lib.utils;
using Lib.Fight.action;


namespace lib.Data
{
    public class EmitterData : IActionData
    {
        public WeaponConfig cfg
        {
            get;
            set;
        }
        public int weaponId
        {
            get;
            set;
        }

        public void SetWeapon(WeaponConfig _weaponConfig)
        {
            cfg = _weaponConfig;
            // The bullet config key comes from passing the weapon's bulletType name through
            // BulletDefine.
            BulletConfig bulletCfg = ConfigManager.instance.GetConfigByKey<BulletConfig>(ConfigIndex.Bullet, BulletDefine.GetDefineByName(_weaponConfig.bulletType));
            stopEffect = bulletCfg.stopEffect;
            natureStopEffect = bulletCfg.natureStopEffect;
            damage = bulletCfg.damage;
            weaponId = _weaponConfig.id;
            // Range is divided by 1000, as are speed, the distance offsets and recover below;
            // range 200 gives 0.2.
            bulletRange = bulletCfg.range / 1000.0f;
            subEmitterOnHit = bulletCfg.subEmitterOnHit;
            lifeTime = bulletCfg.lifeTime;
            baseSpeed = bulletCfg.speed / 1000.0f;
            // Distance is only converted to float, not scaled.
            distance = bulletCfg.distance * 1.0f;
            distribution = _weaponConfig.distribution;
            distanceOffset = new Vector2(_weaponConfig.distanceOffsetX / 1000.0f, _weaponConfig.distanceOffsetY / 1000.0f);
            pierce = bulletCfg.pierce;
            // A nonzero weapon size overrides the bullet's size, and both are divided by 100.
            // Weapon size 0 with bullet size 150 gives 1.5.
            if ( _weaponConfig.size != 0 )
            {
                size = _weaponConfig.size / 100.0f;
            }
            else
            {
                size = bulletCfg.size / 100.0f;
            }
            sizeRange = _weaponConfig.sizeRange / 100.0f;
            emitterCD = _weaponConfig.cd;
            emitterNum = _weaponConfig.count;
            
            prefab = bulletCfg.prefab;
            hitEffect = bulletCfg.hitEffect;
            // The hit effect resource is checked only when one is named; the prefab is always
            // checked.
            if (!String.IsNullOrEmpty(hitEffect))
            {
                GameObjectPool.CheckBulletResource(hitEffect);
            }
            GameObjectPool.CheckBulletResource(prefab);
            // Cooldown countdown and recoil accumulator restart for the new weapon.
            curCountDown = 0;
            recoidCount = 0.0f;
            recoidAdd = _weaponConfig.recoil;
            recoidRecover = _weaponConfig.recover/ 1000.0f;
            // speedRange is a percentage of baseSpeed. Bullet speed 30 gives baseSpeed 0.03, and
            // weapon speedRange 10 then gives 0.003.
            speedRange = baseSpeed * _weaponConfig.speedRange / 100.0f;
            angleRange = _weaponConfig.angleRange;
            angleRange2 = _weaponConfig.angleRange2;
            maxOffset = _weaponConfig.maxOffset;
            minOffset = _weaponConfig.minOffset;
            // Remaining bullets are refilled from the config's BulletCount on every SetWeapon.
            restBullet = cfg.BulletCount;
            curCountDown = 0;
        }
        public void SetWeapon(WeaponData _data)
        {
            // Uses the config the WeaponData already resolved.
            SetWeapon(_data.cfg);
        }

        public void SetWeapon(int _weaponId)
        {
            // Looks the config up by id through WeaponData.GetWeaponConfig.
            SetWeapon(WeaponData.GetWeaponConfig(_weaponId));
        }

        public int damage
        {
            get;
            set;
        }
        public float recoidCount;
        public float recoid
        {
            get
            {
                // Grows with the square of recoidCount: 10 gives 1.0, 20 gives 4.0.
                return recoidCount * recoidCount / 100.0f;
            }
        }
        /// <summary>
        /// SetWeapon overwrites these defaults. It never sets faceOffset, fireEffect, bulletEffect,
        /// boomEffect, changeBulletTime, bulletBound or BoomRange.
        /// </summary>
        public float distance = 20.0f;

        public float bulletRange = 0.2f;


        public int lifeTime = 1500;

        public float baseSpeed = 0.03f;

        public Vector2 distanceOffset = Vector2.zero;

        public float distribution = 2.0f;
        public float size = 1.0f;


        public String stopEffect
        {
            get;
            set;
        }

        public String natureStopEffect
        {
            get;
            set;
        }
        public float recoidRecover;//后坐力恢复
        public float recoidAdd;//单发后坐力增加
        public int emitterCD = 300;//基础发射频率
        public int emitterNum = 1;//单次同时发射数量

        public int restBullet
        {
            get;
            set;
        }
        public float maxOffset;
        public float minOffset;
        public float angleRange;
        public float faceOffset;
        public float angleRange2;
        public float speedRange;
        public int pierce;
        public float sizeRange;
        public String prefab;

        public String fireEffect = String.Empty;
        public String bulletEffect = String.Empty;
        public String boomEffect = String.Empty;
        public String hitEffect = String.Empty;

        public List<int> subEmitterOnHit;
        public int curCountDown;
        public int changeBulletTime
        {
            get;
            set;
        }
        public Rect bulletBound;
        public Rect BoomRange;
    }
}
