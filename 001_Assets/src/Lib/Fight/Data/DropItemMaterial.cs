/*
 * A material drop with no background and no prefab or type taken from config. Adding it to a
 * player gives one of that material, and it does nothing when no Player exists for the id.
 */
using Assets.Lib.Fight.Data;
using lib.exportConfig;
using lib.singleton;
using Lib.Fight.Data;
using lib.Manager;
using Lib.Role;
using UnityEngine;
namespace Lib.Fight.Data
{
    public class DropItemMaterial : AbsDropItemData
    {
        public DropItemMaterial(MaterialConfig _cfg)
        {
            cfgMaterial = _cfg;
            icon = cfgMaterial.miniIcon;
            hasBg = false;
        }
        public override void OnAddToPlayer(Assets.Lib.Fight.Data.BattlePlayerData _player)
        {
            Player player = lib.singleton.Singleton<PlayerManager>.instance.GetPlayer(_player.id);
            if (null != player)
            {
                player.AddMaterial( cfgMaterial.id,1);
            }
        }
    }
}
