/*
 * First login step: it asks LoginLogic to connect to the login server and waits up to 5 s for
 * GameEvent.ConnectLoginServer. On success, LoginDataManager's platformType picks the next step:
 * LoginProgressLogin for none, or LoginProgressLoginBy4399 for aiyou. On timeout it hands over to
 * LoginProgressReConnectServer, which closes the link and comes back here.
 */
using Lib.netProgress;
using lib.singleton;
using LogicModule;
using UnityEngine;
using lib.callback;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class LoginProgressConnectServer : AbsNetWorkProgress
    {
        public override void Excute()
        {
            // The success and timeout callbacks are registered before LoginServer is called, so
            // the connect event already has a listener.
            AddOverTimeEvent(5.0f, "GameEvent.ConnectLoginServer", new Callback(OnLinkSuccess), new Callback(OnTimeOut));
            Singleton<LoginLogic>.instance.LoginServer();
        }

        void OnLinkSuccess()
        {
            if (Singleton<LoginDataManager>.instance.platformType == PlatformType.none)
            {
                Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(new LoginProgressLogin());
            }else if (Singleton<LoginDataManager>.instance.platformType == PlatformType.aiyou)
            {
                Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(new LoginProgressLoginBy4399());
            }
        }

        public override void OnTimeOut()
        {
            Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(new LoginProgressReConnectServer());
        }
    }
}
