/*
 * Sends a CreateRole request to the login server when login returned no role, then gives the reply
 * 3 s. A reply with a zero LoginResult code that carries RoleInfo, LoginCode and LineInfo stores
 * them on LoginLogic, reports the new role through CYRARIXMgr and moves on to
 * GameProgressConnectServer. A timeout switches to LoginProgressReConnectServer.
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
using LogicModule;
using Scripts.CYRARIX;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class LoginProgressCreateRole : AbsNetWorkProgress
    {
        public override void Excute()
        {
            CreateRole txData = new CreateRole();

            // The name is the fixed placeholder "no_name". platform is filled in only for the
            // aiyou platform type and otherwise keeps the message's default.
            txData.player_name = "no_name";
            if (Singleton<LoginDataManager>.instance.platformType == PlatformType.aiyou)
                txData.platform = Singleton<LoginDataManager>.instance.platformId;
            txData.device = Singleton<LoginDataManager>.instance.deviceType;
            txData.did = SystemInfo.deviceUniqueIdentifier;

            Debug.Log("开始创建角色.....    player_name:" + txData.player_name + "    platform:" + txData.platform + "    device:" + txData.device + "    did:" + txData.did);

            Singleton<NetworkSystem>.instance.SendRequest(NetworkDefine.LOGIN_SERVER, txData, null, OnCreateRole);

            AddTimeOut(3.0f, new Callback(OnTimeOut));
        }

        void OnCreateRole(IExtensible msgSend, object objParam, MsgRecvList msgRecv)
        {
            LoginResult kLoginResult = msgRecv.GetOneMsg(LoginResult.__msg_id, 0) as LoginResult;
            // A missing or non-zero result returns without switching, so only the pending 3 s
            // timeout moves the flow on.
            if (kLoginResult == null || kLoginResult.ret_code != 0)
            {
                return;
            }

            Singleton<LoginLogic>.instance.kRole = msgRecv.GetOneMsg(RoleInfo.__msg_id, 0) as RoleInfo;
            Singleton<LoginLogic>.instance.kLoginCode = msgRecv.GetOneMsg(LoginCode.__msg_id, 0) as LoginCode;
            Singleton<LoginLogic>.instance.kLineInfo = msgRecv.GetOneMsg(LineInfo.__msg_id, 0) as LineInfo;

            // All three values are assigned before this check, so if one is missing LoginLogic may
            // hold partial data while the timeout takes over.
            if (Singleton<LoginLogic>.instance.kRole == null || Singleton<LoginLogic>.instance.kLoginCode == null || Singleton<LoginLogic>.instance.kLineInfo == null)
                return;

            // Passes the role id as a string, an empty string, the server id, and the server id
            // prefixed with "s"; for example, serverId "1" gives "s1".
            Singleton<CYRARIXMgr>.instance.LogCreateRole(Singleton<LoginLogic>.instance.kRole.player_id.ToString(), "",
                Singleton<LoginDataManager>.instance.serverId, "s" + Singleton<LoginDataManager>.instance.serverId);

            Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(new GameProgressConnectServer());
        }

        public override void OnTimeOut()
        {
            Singleton<NetWorkProgressMgr>.instance.SwitchGameServerProgress(new LoginProgressReConnectServer());
        }
    }
}
