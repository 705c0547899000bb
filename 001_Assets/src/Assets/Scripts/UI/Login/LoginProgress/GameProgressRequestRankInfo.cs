/*
 * Asks for the player's own rank. When GameEvent.ReceiveRankInfo arrives, it passes null to
 * SwitchGameServerProgress, which ends the progress chain with no next step.
 */
using lib.callback;
using Lib.netProgress;
using lib.singleton;
using NetworkModule;
using UnityEngine;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class GameProgressRequestRankInfo : AbsNetWorkProgress
    {
        public override void Excute()
        {
            Debug.LogError("请求RankInfo");
            AddEvent("GameEvent.ReceiveRankInfo", new Callback(OnReceiveRankInfo));
            NetworkPlayerInfo.RequestSelfRank();
        }

        void OnReceiveRankInfo()
        {
            Debug.LogError("收到RankInfo");
            Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(null);
        }

        public override void OnTimeOut()
        {

        }
    }
}
