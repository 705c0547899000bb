/*
 * Holds the single active match-server reconnection step and the start times of both reconnection
 * runs, from which the 20-second timeout flags are computed.
 */
using Assets.Lib.netProgress;

using lib.singleton;

using UnityEngine;

namespace Assets.Scripts.UI.ReconnectNet
{
    public class ReconnectManager : Singleton<ReconnectManager>
    {
        /// <summary>
        /// 进入游戏
        /// </summary>
        private AbsNetProgress mMatchServerProgress;

        /// <summary>
        /// Time.time stamps set by StartReconnect; both are 0 until a reconnect begins.
        /// </summary>
        private float mMatchStartTime;
        private float mGameStartTime;
        /// <summary>
        /// 是否超时
        /// </summary>
        public bool isGameTimeOut
        {
            // True once more than 20 seconds have passed since the stamp, e.g. stamped at 50 s,
            // true from just after 70 s.
            get { return Time.time > mGameStartTime + 20; }
        }
        public bool isMatchTimeOut
        {
            get { return Time.time > mMatchStartTime + 20; }
        }

        public void StartReconnect(int _serverId)
        {
            // Server id 2 starts the game-server chain; any other id starts the match-server
            // chain. The stamp is taken after the switch call returns.
            if (_serverId == 2)
            {
                Debug.LogError("CloseSelf导致开始重连GameServer");
                Singleton<global::Lib.netProgress.NetWorkProgressMgr>.instance.SwitchGameServerProgress(new global::Assets.Scripts.UI.Login.LoginProgress.ReconnectGameServer());
                mGameStartTime = Time.time;
            }
            else
            {
                Debug.LogError("closeSelf导致开始重连MatchServer");
                StartMatchProgress(new Login.LoginProgress.ReconnectMatchServer());
                mMatchStartTime = Time.time;
            }
        }
        public void StartMatchProgress(AbsNetProgress _progress)
        {
            // The previous step is destroyed before the new one executes, so at most one match
            // step is active; null just clears it.
            if (mMatchServerProgress != null)
            {
                mMatchServerProgress.Destroy();
            }
            mMatchServerProgress = _progress;
            if (mMatchServerProgress != null)
            {
                mMatchServerProgress.Excute();
            }
        }
    }
}
