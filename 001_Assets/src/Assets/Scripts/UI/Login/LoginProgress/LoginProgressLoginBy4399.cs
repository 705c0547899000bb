/*
 * Platform login, used when platformType is aiyou. It sends uid, name and ext from
 * LoginDataManager to the login server and waits 3 s before OnTimeOut routes to
 * LoginProgressReConnectServer. On a zero ret_code, the reply's data_string replaces
 * LoginDataManager.uid and login and server selection are reported through CYRARIXMgr. The flow
 * then goes to LoginProgressCreateRole if no RoleInfo came back, or to GameProgressConnectServer
 * otherwise. A non-zero code shows the server's message, and its OK button reloads the hosting web
 * page instead of retrying.
 */
using Lib.netProgress;
using lib.singleton;
using com.msg;
using UnityEngine;
using lib.callback;
using NetworkModule;
using ProtoBuf;
using Scripts.CYRARIX;
using LogicModule;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class LoginProgressLoginBy4399 : AbsNetWorkProgress
    {
        public override void Excute()
        {
            StartLogin();
            AddTimeOut(3.0f, new Callback(OnTimeOut));
        }
        public void StartLogin()
        {
            RequestLoginBy4399 kRequestLogin = new RequestLoginBy4399();
            kRequestLogin.uid = Singleton<LoginDataManager>.instance.uid;
            kRequestLogin.name = Singleton<LoginDataManager>.instance.name;
            kRequestLogin.ext = Singleton<LoginDataManager>.instance.ext;

            Debug.Log("开始平台登录......    uid:" + kRequestLogin.uid + "    name:" + kRequestLogin.name + "    ext:" + kRequestLogin.ext);

            Singleton<NetworkSystem>.instance.SendRequest(NetworkDefine.LOGIN_SERVER, kRequestLogin, null, OnRequestLogin);
        }
        void OnRequestLogin(IExtensible msgSend, object objParam, MsgRecvList msgRecv)
        {
            LoginResult kLoginResult = msgRecv.GetOneMsg(LoginResult.__msg_id, 0) as LoginResult;
            // Only a missing LoginResult falls back to LoginProgressLoginByNew.
            if (kLoginResult == null)
            {
                Debug.LogError("登录错误，kResult为Null");
                OnLoginFail();
                return;
            }

            if (kLoginResult.ret_code != 0)
            {
                Debug.LogError("登录错误,用新帐号登录" + kLoginResult.ret_code + " reason:" + kLoginResult.ret_string);
                Debug.LogError("登陆错误,DataStr:" + kLoginResult.data_string);
                // The hint adds a page-refresh prompt to ret_string. Application.ExternalEval runs
                // the reload script in the web page that hosts the player, so it only has an
                // effect in a browser build.
                Singleton<HintManager>.instance.ShowHint(
                    kLoginResult.ret_string + "，请刷新页面",
                    HintStyle.OK,
                    new Callback(() => Application.ExternalEval("window.location.reload()")));
                return;
            }

            // uid is overwritten before the log calls, so they report the value returned by the
            // server rather than the one sent.
            Singleton<LoginDataManager>.instance.uid = kLoginResult.data_string;
            Singleton<CYRARIXMgr>.instance.LogLoginFinish(Singleton<LoginDataManager>.instance.uid);
            Singleton<CYRARIXMgr>.instance.LogSelectServer("0", Singleton<LoginDataManager>.instance.name, Singleton<LoginDataManager>.instance.serverId);

            Singleton<LoginLogic>.instance.kRole = msgRecv.GetOneMsg(RoleInfo.__msg_id, 0) as RoleInfo;
            if (Singleton<LoginLogic>.instance.kRole == null)
            {
                Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(new LoginProgressCreateRole());
                return;
            }
            Singleton<LoginLogic>.instance.kLoginCode = msgRecv.GetOneMsg(LoginCode.__msg_id, 0) as LoginCode;
            Singleton<LoginLogic>.instance.kLineInfo = msgRecv.GetOneMsg(LineInfo.__msg_id, 0) as LineInfo;

            Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(new GameProgressConnectServer());
        }

        public override void OnTimeOut()
        {
            Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(new LoginProgressReConnectServer());
        }

        /// <summary>
        /// Reached only from the missing-result case; non-zero codes go through the reload hint
        /// instead.
        /// </summary>
        public void OnLoginFail()
        {
            Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(new LoginProgressLoginByNew());
        }
    }
}
