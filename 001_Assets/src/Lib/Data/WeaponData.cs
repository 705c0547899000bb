/*
 * Wraps a WeaponConfig, given directly or looked up by id through ConfigManager, with the angle
 * offsets that EmitterData.SetWeapon copies.
 */
using UnityEngine;
using lib.exportConfig;
using lib.config;
using lib.singleton;
using System.Collections.Generic;
using Lib.Define;

namespace lib.Data
{
	public class WeaponData
	{
		public WeaponData (WeaponConfig _config)
		{
			mCfg = _config;
		}

		public WeaponData (int _weaponId)
		{
			mCfg = singleton.Singleton<ConfigManager>.instance.GetConfigByKey<WeaponConfig>(ConfigConst.WeaponConfig, _weaponId);
		}

		WeaponConfig mCfg;
		public WeaponConfig cfg {
			get {
				return mCfg;
			}
		}

		//主武器发射的角度偏移值
		public List<int> angleOffset;
	}
}
