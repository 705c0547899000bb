/*
 * Reports per-weapon combat statistics for the local player to the match server. This is the
 * middle step of the result upload: MatchProgressSendExp leads here, and a reply leads on to
 * MatchProgressSendRank. Excute builds one CombatCountInfo per WeaponScore from StatisticManager,
 * sends the message, and waits up to 5 seconds for "GameEvent.ReceiveGameCount". On timeout,
 * MatchDataManager.isSendRankOverTime decides the outcome. If it is set, the chain is abandoned
 * and the match server disconnected; if not, a new instance of this step sends everything again.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Lib.netProgress;
using Assets.Lib.overtimeItem;
using Assets.Scripts.UI.Match;
using Assets.Scripts.UI.RoleData;
using Assets.Scripts.Data;
using NetworkModule;
using lib.singleton;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class MatchProgressSendCount : AbsNetProgress
    {
        private int mPreStar;
        private int mPreLegend;
        private bool mSendSuccess;
        public override void Excute()
        {
            // The overtime item holds the wait for the reply event: OnReceiveGameCount runs on
            // arrival, and OnTimeOut runs after 5 seconds without it.
            mOverTimeItem = new OvertimeItemEvent(5f, "GameEvent.ReceiveGameCount", OnReceiveGameCount, OnTimeOut);
            com.msg.MsgCombatCount_CS msg = new com.msg.MsgCombatCount_CS();

            List<WeaponScore> lsScore = Singleton<StatisticManager>.instance.GetWeaponScoreList(Singleton<LoginDataManager>.instance.playerId);
            string str = "";
            foreach (WeaponScore item in lsScore)
            {
                // use_time is sent as time / 1000, so a recorded time of 65000 goes out as 65.
                str += "Weapon:" + item.weaponID + " use_time:" + (item.time / 1000) + " killCnt" + item.totalScore;
                msg.count_list.Add(new com.msg.CombatCountInfo() { kill_cnt = item.totalScore, use_time = item.time / 1000, weapon_id = item.weaponID });
            }

            Debug.Log("发送统计信息:" + str);
            Singleton<NetworkSystem>.instance.SendMsg(NetworkDefine.MATCH_SERVER, msg);
        }

        void OnReceiveGameCount()
        {
            Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressSendRank());
            Debug.Log("成功发送统计信息");
        }

        public override void OnTimeOut()
        {
            if (Singleton<MatchDataManager>.instance.isSendRankOverTime)
            {
                Debug.Log("超时了，发送统计信息失败");
                // Passing null to StartProgress clears the running step before the connection is
                // dropped.
                Singleton<MatchDataManager>.instance.StartProgress(null);
                Singleton<NetworkSystem>.instance.DisconnectServer(NetworkDefine.MATCH_SERVER);
            }
            else
            {
                Debug.Log("超时了，重新发送统计信息消息");
                // A new instance repeats Excute from the start, so the statistics are collected
                // again rather than the old message being resent.
                Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressSendCount());
            }
        }
    }
}
