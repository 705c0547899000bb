/*
 * Asks the game server for the player's experience info and, when GameEvent.ReceiveEnterExpInfo
 * fires, advances to GameProgressLoadMap. The handler is registered before the request is sent, so
 * it is in place for the reply; no timeout is armed.
 */
using lib.callback;
using Lib.netProgress;
using lib.singleton;
using NetworkModule;
using UnityEngine;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class GameProgressRequestExp : AbsNetWorkProgress
    {
        public override void Excute()
        {
            Debug.LogError("请求经验值");
            AddEvent("GameEvent.ReceiveEnterExpInfo", new Callback(OnReceiveExpInfo));
            NetworkPlayerInfo.RequestPlayerExpInfo();
        }

        void OnReceiveExpInfo()
        {
            Debug.LogError("收到经验值");
            Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(new GameProgressLoadMap());
        }

        public override void OnTimeOut()
        {

        }
    }
}
