/*
 * Describes one emitter: a weapon id plus optional angle offsets, filled from a WeaponData or from
 * a bare id, which clears the offsets.
 */
using Lib.Define;
using UnityEngine;
using lib.Data;
using System.Collections.Generic;
using lib.exportConfig;
using lib.config;
using lib.singleton;

namespace lib.Data
{
	public class EmitterData
	{
		public int weaponId;

		public List<int> angleOffset;

		public void SetWeapon (WeaponData _data)
		{
			weaponId = _data.cfg.id;

			angleOffset = _data.angleOffset;
		}

		public void SetWeapon (int _weaponId)
		{
			weaponId = _weaponId;

			angleOffset = null;
		}
	}
}
