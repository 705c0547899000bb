/*
 * A healing drop: a living player regains cfg.param HP, or a third of it when their view type is
 * not Normal.
 */
using Assets.Lib.Fight.Data;
using Lib.Fight.Data;
using lib.singleton;
using lib.Manager;
using Lib.Role;
using UnityEngine;
namespace Lib.Fight.Data
{
    public class DropItemSecureBag : AbsDropItemData
    {
        public DropItemSecureBag(lib.exportConfig.BuffConfig _cfg)
        {
            cfg = _cfg;
            icon = cfg.icon;
            prefab= cfg.prefabName;
            type = cfg.type;
        }
        public override void OnAddToPlayer(Assets.Lib.Fight.Data.BattlePlayerData _player)
        {
            // Dead players gain nothing from it.
            if (_player.HP > 0)
            {
                Player player = lib.singleton.Singleton<PlayerManager>.instance.GetPlayer(_player.id);
                if (player.GetData().viewType == PlayerViewType.Normal)
                {
                    player.AddHP(cfg.param);
                }
                else
                {
                    // Integer division: a param of 100 heals 33.
                    player.AddHP(cfg.param / 3);
                }
            }
        }   
    }
}
