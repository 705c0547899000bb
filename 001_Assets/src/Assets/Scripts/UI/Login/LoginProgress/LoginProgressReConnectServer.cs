/*
 * Closes the login-server connection when needed and, 0.1 s later, switches back to
 * LoginProgressConnectServer. When NeedDisconnect is false, OnDisconnectSuccess runs at once.
 * Otherwise the step disconnects and relies on GameEvent.DisconnectLoginServer to call the same
 * handler.
 */
using Lib.netProgress;
using lib.singleton;
using LogicModule;
using NetworkModule;
using UnityEngine;
using lib.callback;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class LoginProgressReConnectServer : AbsNetWorkProgress
    {
        public override void Excute()
        {
            if (!Singleton<NetworkSystem>.instance.NeedDisconnect(NetworkDefine.LOGIN_SERVER))
            {
                OnDisconnectSuccess();
            }
            else
            {
                Singleton<NetworkSystem>.instance.DisconnectServer(NetworkDefine.LOGIN_SERVER);
            }
            
            AddEvent("GameEvent.DisconnectLoginServer", new Callback(OnDisconnectSuccess));
        }

        void OnDisconnectSuccess()
        {
            AddTimeOut(0.1f, new Callback(ReConnect));
            Destroy();
        }

        /// <summary>
        /// The timeouts of the connect, login, platform login and create-role steps all lead here,
        /// which closes the retry loop back to connecting.
        /// </summary>
        void ReConnect()
        {
            Debug.LogWarning("重连登陆服！");
            Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(new LoginProgressConnectServer());
        }

        public override void OnTimeOut()
        {

        }

        /// <summary>
        /// Only calls the base implementation, so destruction behaves as in AbsNetWorkProgress.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
       
        }
    }
}
