/*
 * Recovery states, run one at a time by ResponseCheck.StartState after a request times out.
 * Disconnect closes the game connection, waits and starts Connect; Connect asks LoginLogic to
 * reconnect and on the connect event moves to EnterGame. EnterGame sends MsgPlayerEnterAgain and
 * moves to ResendMsg on success, to Relogin on a disconnect and back to Disconnect on timeout.
 * Each state removes the listeners it added in Destroy, which StartState calls when replacing it.
 */
using System.Net.Sockets;
using lib.singleton;
using lib.callback;
using com.msg;
using Assets.Lib.Event;
using Assets.Lib.Fight.Manager;
using Assets.Scripts.UI.Login;
using LogicModule;

namespace NetworkModule
{
    //连接状态
    public class CheckStateConnect : Assets.Lib.netProgress.AbsNetProgress
    {
        public override void Excute()
        {
            LoginLogic.instance.ReConnectGame();
            // Waits for the game-server connect event, with OnConnect and OnTimeOut as its
            // outcomes and a limit of 2.
            mOverTimeItem = new Assets.Lib.overtimeItem.OvertimeItemEvent(2, "GameEvent.ConnectGameServer", OnConnect, OnTimeOut);
        }
        void OnConnect()
        {
            ResponseCheck.instance.StartState(new CheckStateEnterGame());
        }
        public override void OnTimeOut()
        {
            ResponseCheck.instance.StartState(new CheckStateDisconnect());
        }

        public override void Destroy()
        {
            base.Destroy();
        }
    }
    //重新连接状态
    public class CheckStateDisconnect : Assets.Lib.netProgress.AbsNetProgress
    {
        public override void Excute()
        {
            // Registered first, so that the immediate path's Destroy removes it again.
            GlobalDispatcher.instance.AddEventListener("GameEvent.DisconnectGameServer", OnDisconnect);
            // If the game server is connected or connecting, the close is queued and OnDisconnect
            // waits for the disconnect event; otherwise it runs at once.
            if (NetworkSystem.instance.NeedDisconnect(NetworkDefine.GAME_SERVER))
            {
                NetworkSystem.instance.DisconnectServer(NetworkDefine.GAME_SERVER);
            }
            else
            {
                OnDisconnect();
            }
        }
        void OnDisconnect()
        {
            DelayerManager.instance.AddDelayer(1, StartReconnect);
            // Removes the listener so further disconnect events schedule no second reconnect; the
            // state stays current until StartReconnect replaces it.
            Destroy();
        }
        void StartReconnect()
        {
            ResponseCheck.instance.StartState(new CheckStateConnect());
        }
        public override void OnTimeOut()
        {

        }
        public override void Destroy()
        {
            base.Destroy();
            GlobalDispatcher.instance.RemoveEventListener("GameEvent.DisconnectGameServer", OnDisconnect);
        }
    }
    //进入游戏状态
    public class CheckStateEnterGame : Assets.Lib.netProgress.AbsNetProgress
    {
        public override void Excute()
        {
            // StartEnterGameAgain runs after a delay of 0.1, and there the listeners are added
            // only after the message is sent.
            DelayerManager.instance.AddDelayer(0.1f, StartEnterGameAgain);
        }
        void StartEnterGameAgain()
        {
            UnityEngine.Debug.Log("发送EnterGameAgain");
            MsgPlayerEnterAgain msg = new MsgPlayerEnterAgain();
            msg.player_id = LoginLogic.instance.kRole.player_id;
            msg.login_code = LoginLogic.instance.kLoginCode.login_code;
            NetworkSystem.instance.SendMsg(NetworkDefine.GAME_SERVER,msg);
            GlobalDispatcher.instance.AddEventListener("GameEvent.ReEnterGameSuccess", OnEnterGame);
            GlobalDispatcher.instance.AddEventListener("GameEvent.DisconnectGameServer",OnDisconnectGameServer);

            // OnTimeOut is this timer's only callback; it restarts the cycle from Disconnect.
            mOverTimeItem = new Assets.Lib.overtimeItem.OvertimeItemNormal(5, null, OnTimeOut);
        }

        void OnEnterGame()
        {
            ResponseCheck.instance.StartState(new CheckStateResendMsg());
        }
        void OnDisconnectGameServer()
        {
            ResponseCheck.instance.StartState(new CheckStateRelogin());
        }
        public override void OnTimeOut()
        {
            ResponseCheck.instance.StartState(new CheckStateDisconnect());
        }

        public override void Destroy()
        {
            base.Destroy();
            GlobalDispatcher.instance.RemoveEventListener("GameEvent.ReEnterGameSuccess", OnEnterGame);
            GlobalDispatcher.instance.RemoveEventListener("GameEvent.DisconnectGameServer", OnDisconnectGameServer);
        }
    }
    //重新登陆状态
    public class CheckStateRelogin : Assets.Lib.netProgress.AbsNetProgress
    {
        public override void Excute()
        {
            // Clearing isLogin also stops ResponseCheck from tracking or scanning deadlines until
            // login is set again.
            LoginDataManager.instance.isLogin = false;
            LoginDataManager.instance.StartLogin();
        }

        public override void OnTimeOut()
        {
            ResponseCheck.instance.StartState(null);
        }

        public override void Destroy()
        {
            base.Destroy();
        }
    }
    //重新发送消息状态
    public class CheckStateResendMsg : Assets.Lib.netProgress.AbsNetProgress
    {
        public override void Excute()
        {
            // The resends happen after a short delay scheduled by ResendAllMsg; StartState(null)
            // ends the machine now and destroys this state.
            ResponseCheck.instance.ResendAllMsg();
            ResponseCheck.instance.StartState(null);
        }
        public override void OnTimeOut()
        {

        }
    }
}
