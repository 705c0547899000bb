/*
 * One step of the game-server login sequence. It calls PlayerLogin and waits for the connect event
 * with a limit of 5. On success it moves to the player-enter step; on timeout it moves to the
 * reconnect step.
 */
using Lib.netProgress;
using lib.singleton;
using LogicModule;
using UnityEngine;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class GameProgressConnectServer : AbsNetWorkProgress
    {
        public override void Excute()
        {
            // The listener and timeout are set up before the login call, so they are already in
            // place for whatever that call triggers.
            AddOverTimeEvent(5, "GameEvent.ConnectGameServer", OnConnectSuccess, OnTimeOut);

            LoginLogic.instance.PlayerLogin();
        }

        void OnConnectSuccess()
        {
            NetWorkProgressMgr.instance.SwitchGameServerProgress(new GameProgressPlayerEnter());
        }

        public override void OnTimeOut()
        {
            NetWorkProgressMgr.instance.SwitchGameServerProgress(new GameProgressReconnectServer());
        }
    }
}
