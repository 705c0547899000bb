/*
 * Waits up to 15 seconds for "GameEvent.ReceiveActionInfo". When it arrives, GameControl starts
 * the game and the running progress is cleared. On timeout, the step moves to
 * MatchProgressBackToGame only when MatchDataManager.isTimeOut is true.
 */
using UnityEngine;
using Assets.Lib.netProgress;
using Assets.Lib.overtimeItem;
using Assets.Scripts.UI.Match;
using lib.singleton;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class MatchProgressWaiteStart : AbsNetProgress
    {
        public override void Excute()
        {
            mOverTimeItem = new OvertimeItemEvent(15f, "GameEvent.ReceiveActionInfo", OnGameStart, OnTimeOut);
        }

        void OnGameStart()
        {
            Singleton<GameControl>.instance.OnGameStart();
            Singleton<MatchDataManager>.instance.StartProgress(null);
        }

        public override void OnTimeOut()
        {
            if (Singleton<MatchDataManager>.instance.isTimeOut)
            {
                Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressBackToGame());
            }
        }
    }
}
