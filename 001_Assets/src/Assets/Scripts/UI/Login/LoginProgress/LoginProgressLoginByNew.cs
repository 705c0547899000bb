/*
 * Recovers from a failed login: it disconnects the login server and waits for
 * GameEvent.DisconnectLoginServer. The handler schedules a 0.1 s callback and destroys this step.
 * The callback clears the saved account and password, both in memory and in PlayerPrefs, then
 * calls LoginDataManager.StartLogin to begin again at LoginProgressConnectServer.
 */
using Lib.netProgress;
using lib.singleton;
using com.msg;
using ProtoBuf;
using NetworkModule;
using UnityEngine;
using lib.callback;
using lib.utils;
using Assets.Scripts.UI.Login;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class LoginProgressLoginByNew : AbsNetWorkProgress
    {
        public override void Excute()
        {
            Singleton<NetworkSystem>.instance.DisconnectServer(NetworkDefine.LOGIN_SERVER);
            AddEvent("GameEvent.DisconnectLoginServer", new Callback(OnDisconnect));
        }

        void OnDisconnect()
        {
            AddTimeOut(0.1f, new Callback(OnReconnectByNew));
            Destroy();
        }

        void OnReconnectByNew()
        {
            Debug.LogError("登录失败了！！ 现在要用新帐号登录！");
            Singleton<LoginDataManager>.instance.SetNewAccount("", "");
            Singleton<LoginDataManager>.instance.StartLogin();
        }

        public override void OnTimeOut()
        {
        }
        
    }
}
