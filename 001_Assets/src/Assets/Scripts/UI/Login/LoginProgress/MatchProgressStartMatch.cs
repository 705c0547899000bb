/*
 * Starts matchmaking by sending a search request to the game server. The request carries
 * selfData.Exp as rank_star and the player's client mode. "GameEvent.RecordStartMatch" is
 * dispatched as soon as the request is handed to NetworkSystem. The request's callback marks
 * MatchDataManager as matching and moves on to MatchProgressWaiteMatch. This step sets up no
 * overtime item and its OnTimeOut does nothing.
 */
using UnityEngine;
using Assets.Lib.netProgress;
using Assets.Lib.Event;
using Assets.Scripts.UI.Match;
using Assets.Scripts.UI.RoleData;
using NetworkModule;
using lib.singleton;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class MatchProgressStartMatch : AbsNetProgress
    {
        public override void Excute()
        {
            Debug.Log("发送开始匹配 玩家的星星数：" + Singleton<PlayerDataManager>.instance.selfData.curStar);
            com.msg.MsgSearchCombat_CS msg = new com.msg.MsgSearchCombat_CS();
            msg.rank_star = Singleton<PlayerDataManager>.instance.selfData.Exp;
            msg.client_mode = Singleton<PlayerDataManager>.instance.selfData.clientMode;
            Singleton<NetworkSystem>.instance.SendRequest(NetworkDefine.GAME_SERVER, msg, null, OnSendSuccess);
            // This is dispatched right after the request is handed off, before any reply has been
            // received.
            Singleton<GlobalDispatcher>.instance.Dispatch("GameEvent.RecordStartMatch");
        }

        /// <summary>
        /// isMatching is set only after the server's reply reaches this callback, not when the
        /// request is sent.
        /// </summary>
        void OnSendSuccess(ProtoBuf.IExtensible _msg, object _obj, MsgRecvList _list)
        {
            Singleton<MatchDataManager>.instance.isMatching = true;
            Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressWaiteMatch());
        }

        public override void OnTimeOut()
        {
        }
    }
}
