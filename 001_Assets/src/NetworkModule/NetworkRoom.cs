/*
 * Handles match-related error and stop messages; the constructor registers both handlers, so an
 * instance must exist for them to run. A combat error shows its id through LogManager. The stop
 * message clears the matching flag in MatchDataManager.
 */
using com.msg;
using UnityEngine;
using lib.exportConfig;
using lib.config;
using NetworkModule;
using Assets.Scripts.UI.Login;
using Assets.Scripts.UI.RoleData;
using Assets.Scripts.UI.Match;
using Assets.Scripts.UI.Shop;
using lib.singleton;

namespace NetworkModule
{
    public class NetworkRoom
    {

        public NetworkRoom()
        {
            MsgCallback.RegisterMsg<MsgCombatError_SC>(OnMsgCombatError_SC);
            MsgCallback.RegisterMsg<MsgStopSearchCombat_SC>(OnMsgStopSearchCombat_SC);
        }

        void OnMsgCombatError_SC(object objMsg, int idServer)
        {
            MsgCombatError_SC msg = objMsg as MsgCombatError_SC;
            LogManager.instance.ShowError(msg.error_id);
            Debug.Log("玩家加入房间错误：OnMsgStopSearchCombat_SC");
        }
        void OnMsgStopSearchCombat_SC(object objMsg, int idServer)
        {
            Debug.Log("玩家停止匹配：OnMsgStopSearchCombat_SC");
            // Clearing this flag is how the rest of the client learns that matching has ended.
            MatchDataManager.instance.isMatching = false;
        }
    }

}
