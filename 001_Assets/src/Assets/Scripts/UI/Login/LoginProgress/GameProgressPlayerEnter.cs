/*
 * The player-enter step of the login sequence. Excute sends the game server a MsgPlayerEnter
 * carrying the player id and login code from LoginLogic, plus device, OS, screen and network
 * details. It then waits for the enter-game event with a limit of 3. On success it logs the entry
 * through CYRARIXMgr, marks the player as logged in, refreshes the login UI and moves to the
 * experience-request step; on timeout it moves to the reconnect step.
 */
using com.msg;
using Lib.netProgress;
using lib.singleton;
using LogicModule;
using NetworkModule;
using Scripts.CYRARIX;
using UnityEngine;

namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class GameProgressPlayerEnter : AbsNetWorkProgress
    {
        public override void Excute()
        {
            Debug.Log("ConnectGameServerSuccess");

            MsgPlayerEnter tmpMsg = new MsgPlayerEnter();
            tmpMsg.player_id = LoginLogic.instance.kRole.player_id;
            tmpMsg.login_code = LoginLogic.instance.kLoginCode.login_code;
            tmpMsg.device = LoginDataManager.instance.deviceType;
            tmpMsg.did = SystemInfo.deviceUniqueIdentifier;
            tmpMsg.os = SystemInfo.operatingSystem;
            tmpMsg.os_version = SystemInfo.operatingSystem;
            tmpMsg.device_name = SystemInfo.deviceName;
            // A 1280 by 720 screen is sent as "1280*720".
            tmpMsg.screen = Screen.width + "*" + Screen.height;
            tmpMsg.mno = "";
            // LAN reachability is reported as "WIFI" and carrier data as "4G"; otherwise nm is
            // left unassigned.
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                tmpMsg.nm = "WIFI";
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                tmpMsg.nm = "4G";
            }

            Debug.Log("开始角色进入......    device:" + tmpMsg.device +"    did:" + tmpMsg.did + "    screen:" +tmpMsg.screen);
            NetworkSystem.instance.SendMsg(NetworkDefine.GAME_SERVER, tmpMsg);

            // The listener and the timeout are registered only after the message has been sent.
            AddEvent("GameEvent.EnterGameSuccess", OnEnterGame);

            AddTimeOut(3, new lib.callback.Callback(OnTimeOut));
        }

        void OnEnterGame()
        {
            CYRARIXMgr.instance.LogEnterGame(LoginLogic.instance.kRole.player_id.ToString(), "", "0", LoginDataManager.instance.serverId
                , "s" + LoginDataManager.instance.serverId);
            CYRARIXMgr.instance.LogRoleLevel("0", LoginDataManager.instance.serverId);

            // isLogin is set before the login UI refresh and the switch to the next step.
            LoginDataManager.instance.isLogin = true;
            UIManager.instance.UpdateUI(UIDefine.Login);
            NetWorkProgressMgr.instance.SwitchGameServerProgress(new GameProgressRequestExp());
        }

        public override void OnTimeOut()
        {
            NetWorkProgressMgr.instance.SwitchGameServerProgress(new GameProgressReconnectServer());
        }
    }
}
