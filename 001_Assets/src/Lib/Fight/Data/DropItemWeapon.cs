/*
 * A weapon drop: a living player's curWeapon is replaced by cfg.param and ResetWeapon rebuilds
 * their weapon from it; dead players are left unchanged.
 */
using Assets.Lib.Fight.Data;
using Lib.Fight.Data;
using lib.singleton;
using lib.Manager;
using Lib.Role;
using UnityEngine;
namespace Lib.Fight.Data
{
    public class DropItemWeapon : AbsDropItemData
    {
        public DropItemWeapon(lib.exportConfig.BuffConfig _cfg)
        {
            cfg = _cfg;
            icon = cfg.icon;
            prefab = cfg.prefabName;
            type = cfg.type;
        }
        public override void OnAddToPlayer(Assets.Lib.Fight.Data.BattlePlayerData _player)
        {
            if (_player.HP > 0)
            {
                _player.curWeapon = cfg.param;
                _player.ResetWeapon();
            }
        }
    }
}
