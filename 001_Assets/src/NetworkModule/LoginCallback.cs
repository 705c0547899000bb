/*
 * Handles messages from the login server; the constructor registers seven handlers, so an instance
 * must be created before any of them can run. The result, role, line and code handlers have empty
 * bodies. The sign handler stores the account name and password it receives in LoginDataManager.
 * The two response messages mark where the replies to an earlier client request begin and end, and
 * both are passed on to NetworkSystem.
 */
using com.msg;
using UnityEngine;
using lib.config;
using lib.exportConfig;
using Assets.Scripts.UI.Login;
using lib.utils;
using NetworkModule;
using lib.callback;
using System.Security.Cryptography;
using System.Net.NetworkInformation;

namespace NetworkModule
{
    public class LoginCallback
    {
        public LoginCallback()
        {
            MsgCallback.RegisterMsg<com.msg.LoginResult>(OnGetLoginResult);
            MsgCallback.RegisterMsg<com.msg.RoleInfo>(OnRoleInfo);
            MsgCallback.RegisterMsg<com.msg.LineInfo>(OnLineInfo);
            MsgCallback.RegisterMsg<com.msg.LoginCode>(OnLoginCode);

            MsgCallback.RegisterMsg<com.msg.UserLoginSign>(OnUserLoginSign);
            MsgCallback.RegisterMsg<com.msg.MsgLoginClientResponseBegin>(OnMsgLoginClientResponseBegin);
            MsgCallback.RegisterMsg<com.msg.MsgLoginClientResponseEnd>(OnMsgLoginClientResponseEnd);
        }
            
        void OnGetLoginResult(object objMsg, int idServer)
        {
        }
        void OnRoleInfo(object objMsg, int idServer)
        {
        }
        void OnLineInfo(object objMsg, int idServer)
        {
        }
        void OnLoginCode(object objMsg, int idServer)
        {
        }

		void OnUserLoginSign(object objMsg, int idServer)
        {
            com.msg.UserLoginSign msg = objMsg as com.msg.UserLoginSign;

            // The received account name and password replace the stored account details.
            LoginDataManager.instance.SetNewAccount(msg.account_name, msg.password);
        }
        void OnMsgLoginClientResponseBegin(object objMsg, int idServer)
        {
            com.msg.MsgLoginClientResponseBegin msg = objMsg as com.msg.MsgLoginClientResponseBegin;
            // client_msg carries the index of the request being answered; it is forwarded with the
            // id of the server it came from.
            NetworkSystem.instance.BeginResponse(idServer, msg.client_msg);
        }
        void OnMsgLoginClientResponseEnd(object objMsg, int idServer)
        {
            com.msg.MsgLoginClientResponseEnd msg = objMsg as com.msg.MsgLoginClientResponseEnd;
            // Must follow the matching begin for the same index, which closes that request's
            // reply.
            NetworkSystem.instance.EndResponse(idServer, msg.client_msg);
        }
	}
}
