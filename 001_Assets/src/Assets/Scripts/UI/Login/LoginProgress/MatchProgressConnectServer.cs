/*
 * Progress step that opens the match-server chain. It clears the matching flag, asks MatchLogic to
 * log in to the match server, and waits on "GameEvent.ConnectMatchServer" with a limit of 2. A
 * connection moves on to MatchProgressCombatOnLine and a timeout to MatchProgressReconnectServer.
 * Once isTimeOut holds (more than 20 seconds since the manager's startTime), both outcomes go to
 * MatchProgressBackToGame.
 */
using Assets.Lib.netProgress;
using Assets.Lib.overtimeItem;
using Assets.Scripts.UI.Match;
using lib.callback;
using lib.singleton;
using MatchModule;
using NetworkModule;
using UnityEngine;
namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class MatchProgressConnectServer : AbsNetProgress
    {
        public override void Excute()
        {
            Singleton<MatchDataManager>.instance.isMatching =false;
            Singleton<MatchLogic>.instance.LoginServer();
            mOverTimeItem = new OvertimeItemEvent(2,
                "GameEvent.ConnectMatchServer",
                new Callback(OnConnectSuccess),
                new Callback(OnTimeOut)
                );
        }

        void OnConnectSuccess()
        {
            // The overall limit is checked on success too, so a connection that arrives too late
            // still abandons the chain.
            if (Singleton<MatchDataManager>.instance.isTimeOut)
                Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressBackToGame());
            else
                Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressCombatOnLine());
        }

        public override void OnTimeOut()
        {
            if(Singleton<MatchDataManager>.instance.isTimeOut)
                Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressBackToGame());
            else
                Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressReconnectServer());
        }
    }
}
