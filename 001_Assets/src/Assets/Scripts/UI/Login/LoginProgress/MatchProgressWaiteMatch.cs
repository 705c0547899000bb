/*
 * Waits for the server to report a match. Excute starts a 30-second plain overtime item and
 * listens for "GameEvent.MatchSuccess". The event payload is handed to MatchLogic, Time.time is
 * stored as the start time, and the flow continues with MatchProgressConnectServer. On timeout,
 * the step switches to MatchProgressBackToGame only when MatchDataManager.isTimeOut is true.
 * Destroy removes the listener after the base cleanup.
 */
using UnityEngine;
using Assets.Lib.netProgress;
using Assets.Lib.Event;
using Assets.Scripts.UI.Match;
using lib.singleton;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class MatchProgressWaiteMatch : AbsNetProgress
    {
        public override void Excute()
        {
            mOverTimeItem = new Assets.Lib.overtimeItem.OvertimeItemNormal(30f, null, OnTimeOut);
            Singleton<GlobalDispatcher>.instance.AddEventListener("GameEvent.MatchSuccess", OnMatchSuccess);
        }

        void OnMatchSuccess(object _msg)
        {
            Singleton<GlobalDispatcher>.instance.Dispatch("GameEvent.RecordMatchSuccess");
            // The payload must be a MsgSearchCombat_SC; any other type makes this cast throw
            // InvalidCastException.
            com.msg.MsgSearchCombat_SC msg = (com.msg.MsgSearchCombat_SC)_msg;
            Singleton<MatchModule.MatchLogic>.instance.SetData(msg);
            // Time.time counts seconds since the game started, so startTime marks the moment the
            // match was found.
            Singleton<MatchDataManager>.instance.startTime = Time.time;
            Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressConnectServer());
        }

        public override void OnTimeOut()
        {
            if (Singleton<MatchDataManager>.instance.isTimeOut)
            {
                Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressBackToGame());
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            Singleton<GlobalDispatcher>.instance.RemoveEventListener("GameEvent.MatchSuccess", OnMatchSuccess);
        }
    }
}
