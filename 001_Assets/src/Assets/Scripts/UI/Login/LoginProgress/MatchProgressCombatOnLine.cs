/*
 * Progress step that sends the combat-online message through MatchLogic and waits on
 * "GameEvent.CombatOnLine" with a limit of 3. Success moves on to MatchProgressCombatInit. A
 * timeout retries with a new instance of this step, or goes to MatchProgressBackToGame once more
 * than 20 seconds have passed since MatchDataManager.startTime.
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
    public class MatchProgressCombatOnLine : AbsNetProgress
    {
        public override void Excute()
        {
            Debug.Log("准备登录Match服");
            Singleton<MatchLogic>.instance.SendCombatOnline();
            mOverTimeItem = new OvertimeItemEvent(3,
                "GameEvent.CombatOnLine",
                new Callback(OnSendSuccess),
                new Callback(OnTimeOut)
                );
        }

        void OnSendSuccess()
        {
            Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressCombatInit());
        }

        public override void OnTimeOut()
        {
            if(Singleton<MatchDataManager>.instance.isTimeOut)
                Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressBackToGame());
            else
                Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressCombatOnLine());
        }
    }
}
