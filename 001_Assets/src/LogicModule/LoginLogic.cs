/*
 * Drives the connection flow through NetworkSystem: first a lobby server at a fixed address, then
 * a game server whose address and port come from kLineInfo. The connect callbacks are registered
 * when the singleton is built, and each successful connection is announced as a global event
 * string.
 */
using lib.singleton;

using com.msg;

using NetworkModule;

using Assets.Lib.Event;
using lib.callback;

namespace LogicModule
{
    class LoginLogic : Singleton<LoginLogic>
    {
        public RoleInfo kRole; 
        public LoginCode kLoginCode;

        public LineInfo kLineInfo;

        public LoginLogic()
        {
            NetworkSystem.instance.RegisterConnectFun(NetworkDefine.LOGIN_SERVER, OnConnectLogin);
            NetworkSystem.instance.RegisterConnectFun(NetworkDefine.GAME_SERVER, OnConnectGame);
        }

        //=========大厅流程==================
        //连接大厅服务器
        public void LoginServer()
        {
            NetworkSystem.instance.ConnectServer(NetworkDefine.LOGIN_SERVER, NetworkDefine.LOGIN_SERVER_ADDR, NetworkDefine.LOGIN_SERVER_PORT, false);
        }

        //连接大厅完成
        void OnConnectLogin()
        {
            GlobalDispatcher.instance.Dispatch("GameEvent.ConnectLoginServer");
        }

        //玩家请求登录游戏服务器
        public void PlayerLogin()
        {
            // kLineInfo must be filled in before this call; without it a hint is shown and no
            // connection is attempted.
            if(kLineInfo == null)
            {
                UnityEngine.Debug.LogError("玩家登录但是并没有登录信息！！");
                HintManager.instance.ShowHint("登录信息出错，请刷新页面", HintStyle.None, null, null, "", "");
                return;
            }

            UnityEngine.Debug.Log("StartConnectGameServer:" + kLineInfo.line_addr + " _linePort:" + kLineInfo.line_port);
            NetworkSystem.instance.ConnectServer(NetworkDefine.GAME_SERVER, kLineInfo.line_addr, kLineInfo.line_port, false);
        }

        //连接游戏服务器
        void OnConnectGame()
        {
            UnityEngine.Debug.Log("ConnectGameServerSuccess");
            GlobalDispatcher.instance.Dispatch("GameEvent.ConnectGameServer");
        }

        //重新连接
        public void ReConnectGame()
        {
            // Reconnecting repeats the same login, so it also needs kLineInfo.
            PlayerLogin();
        }

        //=========大厅流程==================

    }
}
