/*
 * A crown drop that lasts 100 times the default 10000. Added to a player, it shows the crown
 * marker over them, gives them a BuffCrownBoss buff and posts a hint with their name.
 */
using UnityEngine;
using lib.singleton;
using lib.Manager;
using Lib.Role;
using Assets.Scripts.UI.Game.PlayerPoint;
using Assets.Lib.Fight.Data.Player.Buff;
using Assets.Lib.Fight.Data;
using Assets.Scripts.UI.RoleData;
using Assets.Scripts.UI.Game;

namespace Lib.Fight.Data
{
    public class DropItemCrown : AbsDropItemData
    {
        public const int CrownLifeTime = 1000000;
        public DropItemCrown(lib.exportConfig.BuffConfig _cfg)
        {
            cfg = _cfg;
            icon = cfg.icon;
            prefab = cfg.prefabName;
            type = cfg.type;
            lifeTime = CrownLifeTime;
            lifeTimeDisplay = CrownLifeTime;
        }
        public override void OnAddToPlayer(BattlePlayerData _player)
        {
            // Unlike the other drops there is no HP check here, and the Player lookup result is
            // used without a null check, so the id has to resolve to an existing Player.
            Player player= lib.singleton.Singleton<PlayerManager>.instance.GetPlayer(_player.id);

            lib.singleton.Singleton<PlayerPointManager>.instance.ShowCrownPoint(player);

            var data = player.GetData();

            data.buffData.AddBuff(new BuffCrownBoss());

            var playerData = Singleton<PlayerDataManager>.instance.GetOrAddPlayer(_player.id);
            if (playerData != null)
            {
                Singleton<GameDataManager>.instance.sequenceWarning.AddHintText(playerData.name + "获得皇冠");
            }
        }
    }
}
