/*
 * Wraps the weapon config found by id through ConfigManager. EmitterData also calls the static
 * lookup directly. When the id is missing, the constructor only logs an error, and cfg returns
 * null.
 */
using System.Collections.Generic;
using UnityEngine;
using lib.config;
using lib.exportConfig;

namespace lib.Data
{
    public class WeaponData
    {
        private WeaponConfig mConfig;

        public static WeaponConfig GetWeaponConfig(int _weaponId)
        {
            return ConfigManager.instance.GetConfigByKey<WeaponConfig>(ConfigIndex.Weapon, _weaponId);
        }

        public WeaponData(int _weaponId)
        {
            mConfig = GetWeaponConfig(_weaponId);
            if (mConfig == null)
            {
                Debug.LogError("武器配置不存在：" + _weaponId);
            }
        }

        public WeaponConfig cfg
        {
            get
            {
                return mConfig;
            }
        }

        public List<BulletData> GetBulletData(Vector3 _origionPos, Vector3 _face)
        {
            return new List<BulletData>();
        }
    }
}
