/*
 * Closes the result upload by sending an empty MsgCombatRank_CS to the match server and waiting 5
 * seconds for "GameEvent.SendRankSuccess". A reply ends the chain: the running progress is cleared
 * and the match server disconnected. On timeout the same shutdown happens if
 * MatchDataManager.isSendRankOverTime is set; otherwise a new instance sends the empty message
 * again.
 */
using UnityEngine;
using System;
using Assets.Lib.netProgress;
using Assets.Lib.overtimeItem;
using Assets.Scripts.UI.Match;
using NetworkModule;
using lib.singleton;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class MatchProgressSendRank : AbsNetProgress
    {
        public override void Excute()
        {
            mOverTimeItem = new OvertimeItemEvent(5f, "GameEvent.SendRankSuccess", OnReceiveRankInfo, OnTimeOut);
            // rank_list is never filled here, so the logged count is 0.
            com.msg.MsgCombatRank_CS msg = new com.msg.MsgCombatRank_CS();
            Debug.LogError("发送空的排行作为结束" + msg.rank_list.Count);
            Singleton<NetworkSystem>.instance.SendMsg(NetworkDefine.MATCH_SERVER, msg);
        }

        void OnReceiveRankInfo()
        {
            // The progress is cleared before disconnecting, so no step is left running when the
            // connection closes.
            Singleton<MatchDataManager>.instance.StartProgress(null);
            Debug.LogError("发送排行成功 流程结束");
            Singleton<NetworkSystem>.instance.DisconnectServer(NetworkDefine.MATCH_SERVER);
        }

        public override void OnTimeOut()
        {
            if (Singleton<MatchDataManager>.instance.isSendRankOverTime)
            {
                Singleton<MatchDataManager>.instance.StartProgress(null);
                Singleton<NetworkSystem>.instance.DisconnectServer(NetworkDefine.MATCH_SERVER);
            }
            else
            {
                Debug.LogError("超时了，重新发送排行消息");
                Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressSendRank());
            }
        }
    }
}
