/*
 * Logs in with a username and password on the login server. The request is signed with the MD5 of
 * the account, the login time and the MD5 of the password, then sent with 5 s allowed before
 * OnTimeOut routes to LoginProgressReConnectServer. A failed result leads to
 * LoginProgressLoginByNew, which clears the saved account and restarts. A success without RoleInfo
 * goes to LoginProgressCreateRole. A full success stores the role, login code and line info on
 * LoginLogic and moves on to GameProgressConnectServer.
 */
using Lib.netProgress;
using lib.singleton;
using com.msg;
using UnityEngine;
using lib.callback;
using lib.utils;
using Assets.Scripts.UI.Login;
using NetworkModule;
using ProtoBuf;
using Scripts.CYRARIX;
using LogicModule;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class LoginProgressLogin : AbsNetWorkProgress
    {
        public override void Excute()
        {
            StartLogin();
            AddTimeOut(5.0f, new Callback(OnTimeOut));
        }

        public void StartLogin()
        {
            RequestLoginByUserName kRequestLogin = new RequestLoginByUserName();
            kRequestLogin.account_name = Singleton<LoginDataManager>.instance.account;
            // The same login_time value is reused in the signature below, so the two must stay in
            // step.
            kRequestLogin.login_time = DateTimeUtils.DateTimeToUnixTimestamp(DateTimeUtils.Now);

            Debug.Log("开始登录account：" + Singleton<LoginDataManager>.instance.account);

            // The password is hashed first. For example, account "a", time 1000 and password hash
            // H form "a1000H", and the MD5 of that string becomes login_sign.
            string s_pw_md5 = MD5Utils.GetBytesMD5(System.Text.Encoding.Default.GetBytes(Singleton<LoginDataManager>.instance.passWord));
            string s_login_sign = Singleton<LoginDataManager>.instance.account + kRequestLogin.login_time + s_pw_md5;
            kRequestLogin.login_sign = MD5Utils.GetBytesMD5(System.Text.Encoding.Default.GetBytes(s_login_sign));

            Debug.Log(
                "UserName:" + kRequestLogin.account_name +
                "\nLoginTime:" + kRequestLogin.login_time +
                "\nlogin_sign:" + kRequestLogin.login_sign);

            Singleton<NetworkSystem>.instance.SendRequest(NetworkDefine.LOGIN_SERVER, kRequestLogin, null, OnRequestLogin);
        }

        void OnRequestLogin(IExtensible msgSend, object objParam, MsgRecvList msgRecv)
        {
            LoginResult kLoginResult = msgRecv.GetOneMsg(LoginResult.__msg_id, 0) as LoginResult;
            // A reply without a LoginResult goes straight to OnLoginFail. A non-zero code first
            // shows the server's ret_string, and OnLoginFail runs only when the hint's OK callback
            // fires.
            if (kLoginResult == null)
            {
                Debug.LogError("登录错误，kResult为Null");
                OnLoginFail();
                return;
            }

            if (kLoginResult.ret_code != 0)
            {
                Singleton<HintManager>.instance.ShowHint(kLoginResult.ret_string, HintStyle.OK, new Callback(OnLoginFail));
                return;
            }

            Singleton<LoginLogic>.instance.kRole = msgRecv.GetOneMsg(RoleInfo.__msg_id, 0) as RoleInfo;
            // A zero code with no RoleInfo means the account has no role yet.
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
        /// Switches to the step that clears the saved account and restarts from
        /// LoginProgressConnectServer.
        /// </summary>
        public void OnLoginFail()
        {
            Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(new LoginProgressLoginByNew());
        }
    }
}
