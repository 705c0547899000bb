/*
 * Progress step that sends the combat-init message through MatchLogic and waits on the
 * "GameEvent.CombatInit" event with a limit of 2 through OvertimeItemEvent. On success it moves to
 * MatchProgressWaiteStart. On timeout it starts a fresh copy of itself, unless isTimeOut reports
 * more than 20 seconds since the manager's startTime, in which case it falls back to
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
    public class MatchProgressCombatInit : AbsNetProgress
    {
        public override void Excute()
        {
            Debug.Log("准备登录Match服");
            Singleton<MatchLogic>.instance.SendCombatInit();
            mOverTimeItem = new OvertimeItemEvent(2,
                    "GameEvent.CombatInit",
                    new Callback(OnSendSuccess),
                    new Callback(OnTimeOut)
                    );
        }

        void OnSendSuccess()
        {
            Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressWaiteStart());
        }

        public override void OnTimeOut()
        {
            if(Singleton<MatchDataManager>.instance.isTimeOut)
                Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressBackToGame());
            else
                Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressCombatInit());
        }
    }
}
