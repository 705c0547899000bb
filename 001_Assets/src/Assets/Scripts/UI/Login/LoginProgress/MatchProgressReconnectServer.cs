/*
 * Tears down the match-server connection and then starts a fresh connection step. Excute asks
 * NetworkSystem to disconnect and subscribes to "GameEvent.DisconnectMatchServer". When that event
 * arrives, the handler unsubscribes itself, asks DelayerManager to call StartConnectServer 0.1
 * seconds later, and destroys this step. StartConnectServer then has MatchDataManager run a new
 * MatchProgressConnectServer.
 */
using UnityEngine;
using Assets.Lib.netProgress;
using lib.singleton;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class MatchProgressReconnectServer : AbsNetProgress
    {
        public override void Excute()
        {
            Singleton<global::NetworkModule.NetworkSystem>.instance.DisconnectServer(global::NetworkModule.NetworkDefine.MATCH_SERVER);
            Singleton<Assets.Lib.Event.GlobalDispatcher>.instance.AddEventListener("GameEvent.DisconnectMatchServer", OnDisconnectSuccess);
        }

        void OnDisconnectSuccess()
        {
            // Unsubscribing first means a later disconnect event cannot schedule a second
            // reconnect through this step.
            Singleton<Assets.Lib.Event.GlobalDispatcher>.instance.RemoveEventListener("GameEvent.DisconnectMatchServer", OnDisconnectSuccess);

            Singleton<Assets.Lib.Fight.Manager.DelayerManager>.instance.AddDelayer(
                0.1f, StartConnectServer, 1);
            Destroy();
        }

        void StartConnectServer()
        {
            Singleton<Assets.Scripts.UI.Match.MatchDataManager>.instance.StartProgress(new MatchProgressConnectServer());
        }

        public override void OnTimeOut()
        {

        }
    }
}
