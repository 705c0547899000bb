using Game.Module.Scene;
using Lib.netProgress;
using lib.singleton;
using lib.callback;
using Assets.Scripts.UI.Login;
using lib.utils;
using com.msg;
using ProtoBuf;
using NetworkModule;
using UnityEngine;
using lib.restart;
using Game.Login;
using Scripts.CYRARIX;

namespace Assets.Scripts.UI.Login.LoginProgress 
{
    public class GameProgressReconnectServer : AbsNetWorkProgress
    {
        public override void Excute()
        {
            if (!Singleton<NetworkSystem>.instance.NeedDisconnect(NetPortType.GameServer))
            {
                AddTimeOut(0.1f, new Callback(Reconnect));
            }
            else
            {
                Singleton<NetworkSystem>.instance.DisconnectServer(NetPortType.GameServer);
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
