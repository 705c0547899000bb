/*
 * Asks the server for role data for each player that still lacks it. It walks the player list from
 * PlayerManager and skips roles whose id is not positive. For the rest it looks up or creates the
 * player's data record and sends a request only while that record's hasGetData is false.
 */
using UnityEngine;
using lib.singleton;
using lib.Manager;
using Lib.Role;
using Assets.Scripts.UI.RoleData;
using Assets.Scripts.Data;
using NetworkModule;

namespace Assets.Scripts.GameProgress
{
    /// <summary>
    /// 游戏进度管理
    /// </summary>
    public class GameProgressManager : Singleton<GameProgressManager>
    {

        //跟服务器申请角色数据
        public void RequestPlayerInfo()
        {
            System.Collections.Generic.List<IRole> _allRoleList = Singleton<PlayerManager>.instance.GetPlayerList();
            foreach (IRole _iRole in _allRoleList)
            {
                var _role = _iRole as Player;
                if (_role.id > 0)
                {
                    PlayerData _player = Singleton<PlayerDataManager>.instance.GetOrAddPlayer(_role.id);
                    // Records whose hasGetData is already true are skipped, so repeated calls
                    // re-request only the others.
                    if (!_player.hasGetData)
                    {
                        NetworkPlayerInfo.RequestPlayerInfo(_player.id);
                        UnityEngine.Debug.LogError("申请玩家的数据：" + _player.name + " ID:" + _player.id);
                    }
                }
                
            }
            
            
        }
    }
}
