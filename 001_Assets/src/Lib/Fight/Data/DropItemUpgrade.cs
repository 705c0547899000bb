/*
 * A weapon upgrade drop: for a living player it records cfg.param in upgradeList and rebuilds the
 * weapon through ResetWeapon, then, for the local player only, shows a hint naming the upgrade.
 */
using Assets.Lib.Fight.Data;
using Lib.Fight.Data;
using lib.singleton;
using lib.Manager;
using Lib.Role;
using UnityEngine;
namespace Lib.Fight.Data
{
    public class DropItemUpgrade : AbsDropItemData
    {

        public DropItemUpgrade(lib.exportConfig.BuffConfig _cfg)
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
                // Inserting at index 0 puts the newest upgrade first.
                _player.upgradeList.Insert(0, cfg.param);
                _player.ResetWeapon();


                if (_player.id == Singleton<Assets.Scripts.UI.Login.LoginDataManager>.instance.playerId)
                {
                    var str = "";
                    // Params 1, 2 and 3 each have a hint text; any other value leaves str empty,
                    // and SetHintText is still called with it.
                    switch (cfg.param)
                    {
                        case 1:
                            str = "子弹威力↑";
                            break;
                        case 2:
                            str = "射击速度↑";
                            break;
                        case 3: str = "子弹数量↑";
                            break;
                        default:
                            break;
                    }
                    Singleton<Assets.Scripts.UI.Game.GameDataManager>.instance.SetHintText(str);
                }
            }
        }
    }
}
