/*
 * Drives reconnection as chains of steps, each a progress object whose Excute starts work and
 * whose callbacks choose the next step. Game server: ReconnectGameServer disconnects if needed,
 * ConnectGameServer logs in, and ReEnterGame resends the player's entry; a timeout in either of
 * the last two returns to ReconnectGameServer, and the entry-success event ends the chain. Match
 * server, switched through ReconnectManager.StartMatchProgress: ReconnectMatchServer disconnects,
 * ConnectMatchServer logs in, and ReOnline resends the online message every half second until it
 * succeeds or the manager's 20-second match window has passed, when BackToGame ends the game.
 */
using Assets.Lib.Event;
using Assets.Lib.Fight.Manager;
using Assets.Lib.netProgress;
using Assets.Lib.overtimeItem;
using lib.callback;
using lib.singleton;

using LogicModule;

using MatchModule;

using NetworkModule;

using UnityEngine;
using Assets.Scripts.UI.Match;
using Assets.Scripts.UI.ReconnectNet;

using com.msg;


namespace Assets.Scripts.UI.Login.LoginProgress
{

    public class ConnectGameServer : global::Lib.netProgress.AbsNetWorkProgress
    {
        public override void Excute()
        {
            // The watch is set up before PlayerLogin is called: if the ConnectGameServer event
            // fires within 5 seconds OnConnectSuccess runs, otherwise OnTimeOut does.
            AddOverTimeEvent(5f, "GameEvent.ConnectGameServer", new Callback(OnConnectSuccess), new Callback(OnTimeOut));
            Singleton<LoginLogic>.instance.PlayerLogin();
        }

        private void OnConnectSuccess()
        {
            // A successful login does not restore the session on its own; ReEnterGame must still
            // resend the entry message.
            Singleton<global::Lib.netProgress.NetWorkProgressMgr>.instance.SwitchGameServerProgress(new ReEnterGame());
        }

        public override void OnTimeOut()
        {
            // A failed login goes back through the disconnect step rather than retrying the login
            // directly.
            Singleton<global::Lib.netProgress.NetWorkProgressMgr>.instance.SwitchGameServerProgress(new ReconnectGameServer());
        }
    }

    public class ReEnterGame : global::Lib.netProgress.AbsNetWorkProgress
    {
        public override void Excute()
        {
            // The entry message is sent 0.1 seconds later, not inside Excute.
            AddTimeOut(0.1f, new Callback(StartEnterGameAgain));
        }

        private void StartEnterGameAgain()
        {
            Debug.Log("ReEnterGame 发送EnterGameAgain");
            // The message relies on kRole and kLoginCode that LoginLogic already holds from the
            // earlier login.
            MsgPlayerEnterAgain msgPlayerEnter = new MsgPlayerEnterAgain();
            msgPlayerEnter.player_id = Singleton<LoginLogic>.instance.kRole.player_id;
            msgPlayerEnter.login_code = Singleton<LoginLogic>.instance.kLoginCode.login_code;
            Singleton<NetworkSystem>.instance.SendMsg(NetworkDefine.GAME_SERVER, msgPlayerEnter);
            // The success listener and the 5-second timeout are both added after the send, and the
            // reply is recognised by event name only.
            AddEvent("GameEvent.ReEnterGameSuccess", new Callback(OnEnterGame));

            AddTimeOut(5, new Callback(OnTimeOut));
        }

        private void OnEnterGame()
        {
            // Passing null ends the game-server chain, so no further step runs.
            Singleton<global::Lib.netProgress.NetWorkProgressMgr>.instance.SwitchGameServerProgress(null);
        }

        public override void OnTimeOut()
        {
            Singleton<global::Lib.netProgress.NetWorkProgressMgr>.instance.SwitchGameServerProgress(new ReconnectGameServer());
        }
    }

    public class ReconnectGameServer : global::Lib.netProgress.AbsNetWorkProgress
    {
        public override void Excute()
        {
            // When NeedDisconnect reports that the game connection needs no closing, the
            // disconnect is skipped and ConnectGameServer follows after 0.1 seconds.
            if (!Singleton<NetworkSystem>.instance.NeedDisconnect(NetworkDefine.GAME_SERVER))
            {
                AddTimeOut(0.1f, new Callback(Reconnect));
                return;
            }
            // The listener is added before DisconnectServer is called, so the disconnect event is
            // already being listened for when the call is made.
            AddEvent("GameEvent.DisconnectGameServer", new Callback(OnDisconnectSuccess));
            Singleton<NetworkSystem>.instance.DisconnectServer(NetworkDefine.GAME_SERVER);

        }

        private void OnDisconnectSuccess()
        {
            // The next connect attempt waits 0.1 seconds after the disconnect event instead of
            // starting inside its handler.
            AddTimeOut(0.1f, new Callback(Reconnect));
        }

        private void Reconnect()
        {
            Singleton<global::Lib.netProgress.NetWorkProgressMgr>.instance.SwitchGameServerProgress(new ConnectGameServer());
        }

        /// <summary>
        /// No timeout is armed for this step; it waits on the disconnect event alone.
        /// </summary>
        public override void OnTimeOut()
        {

        }

        public override void Destroy()
        {
            base.Destroy();
        }
    }

    public class BackToGame : AbsNetProgress
    {
        public override void Excute()
        {
            // Gives up on reconnecting: ends and clears the game, then passes null to both
            // MatchDataManager and ReconnectManager so no match progress keeps running.
            Debug.LogError("回到主界面...");
            Singleton<GameControl>.instance.EndGame();
            Singleton<GameControl>.instance.ClearAll();
            Singleton<MatchDataManager>.instance.StartProgress(null);
            Singleton<ReconnectManager>.instance.StartMatchProgress(null);
        }

        public override void OnTimeOut()
        {
            
        }
    }

    /// <summary>
    /// 重连match服务器
    /// </summary>
    public class ConnectMatchServer : AbsNetProgress
    {
        public override void Excute()
        {
            Debug.LogError("再次连接Match服务器");
            // Assigns the overtime item directly rather than through AddOverTimeEvent; the
            // 5-second window has the same success and timeout split as ConnectGameServer.
            mOverTimeItem = new OvertimeItemEvent(5, "GameEvent.ConnectMatchServer", new Callback(OnConnectSuccess), new Callback(OnTimeOut));
            Singleton<MatchLogic>.instance.LoginServer();
        }

        private void OnConnectSuccess()
        {
            Debug.LogError("连接成功，请求ReOnline");
            Singleton<ReconnectManager>.instance.StartMatchProgress(new ReOnline());
        }

        public override void OnTimeOut()
        {
            Debug.LogError("超时，重新连接match服务器");
            Singleton<ReconnectManager>.instance.StartMatchProgress(new ReconnectMatchServer());
        }
        
    }

    /// <summary>
    /// 发送重新上线
    /// </summary>
    public class ReOnline : AbsNetProgress
    {
        public override void Excute()
        {
            Debug.LogError("发送重新上线消息");
            // The message goes out first, and the 0.5-second watch for the CombatReOnline event is
            // created right after it.
            Singleton<MatchLogic>.instance.SendCombatReOnline();
            mOverTimeItem = new OvertimeItemEvent(0.5f, "GameEvent.CombatReOnline", new Callback(OnReOnline), new Callback(OnTimeOut));
        }

        private void OnReOnline()
        {
            Debug.LogError("重新上线成功");
            Singleton<ReconnectManager>.instance.StartMatchProgress(null);
        }

        public override void OnTimeOut()
        {
            // Each timeout retries with a fresh ReOnline until more than 20 seconds have passed
            // since StartReconnect stamped the match start; e.g. with a stamp of 100 s, a timeout
            // at 120.3 s goes to BackToGame and one at 119.8 s sends again.
            if (Singleton<ReconnectManager>.instance.isMatchTimeOut)
            {
                Singleton<ReconnectManager>.instance.StartMatchProgress(new BackToGame());
            }
            else
            {
                Singleton<ReconnectManager>.instance.StartMatchProgress(new ReOnline());
            }
        }
    }

    /// <summary>
    /// 重新连接match服务器
    /// </summary>
    public class ReconnectMatchServer : AbsNetProgress
    {
        public override void Excute()
        {
            Debug.LogError("断开Match服务器");
            Singleton<NetworkSystem>.instance.DisconnectServer(NetworkDefine.MATCH_SERVER);
            // This step listens on GlobalDispatcher directly, so its handler has to remove the
            // listener itself.
            Singleton<GlobalDispatcher>.instance.AddEventListener("GameEvent.DisconnectMatchServer", OnDisconnectSuccess);
        }

        private void OnDisconnectSuccess()
        {
            Debug.LogError("断开服务器成功");
            //直接重新连接了好像就会出问题
            Singleton<GlobalDispatcher>.instance.RemoveEventListener("GameEvent.DisconnectMatchServer", OnDisconnectSuccess);
            // StartConnectServer is scheduled through DelayerManager for 0.1 seconds later, and
            // this step then destroys itself before that call switches to ConnectMatchServer.
            Singleton<DelayerManager>.instance.AddDelayer(0.1f, new Callback(StartConnectServer), 1);
            Destroy();
        }

        private void StartConnectServer()
        {
            Debug.LogError("开始连接match服务器");
            Singleton<ReconnectManager>.instance.StartMatchProgress(new ConnectMatchServer());
        }

        /// <summary>
        /// No timeout; this step waits only for the disconnect event.
        /// </summary>
        public override void OnTimeOut()
        {

        }
    }
}
