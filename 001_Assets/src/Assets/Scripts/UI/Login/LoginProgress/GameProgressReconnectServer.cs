/*
 * Reconnects to the game server: it makes sure the game connection is closed, then after 0.1 s
 * switches to GameProgressConnectServer. When NetworkSystem reports that no disconnect is needed,
 * the reconnect is scheduled directly. Otherwise the step disconnects and waits for
 * GameEvent.DisconnectGameServer, whose handler schedules the reconnect and destroys this step.
 */
using Lib.netProgress;
using lib.singleton;
using lib.callback;
using Assets.Scripts.UI.Login;
using lib.utils;
using com.msg;
using ProtoBuf;
using NetworkModule;
using UnityEngine;
using Scripts.CYRARIX;

namespace Assets.Scripts.UI.Login.LoginProgress 
{
    public class GameProgressReconnectServer : AbsNetWorkProgress
    {
        public override void Excute()
        {
            if (!Singleton<NetworkSystem>.instance.NeedDisconnect(NetworkDefine.GAME_SERVER))
            {
                AddTimeOut(0.1f, new Callback(Reconnect));
            }
            else
            {
                Singleton<NetworkSystem>.instance.DisconnectServer(NetworkDefine.GAME_SERVER);
            }

            AddEvent("GameEvent.DisconnectGameServer", new Callback(OnDisconnectSuccess));
        }

        void OnDisconnectSuccess()
        {
            AddTimeOut(0.1f, new Callback(Reconnect));

            Destroy();
        }

        void Reconnect()
        {
            Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(new GameProgressConnectServer());
        }

        public override void OnTimeOut()
        {

        }
    }
}
