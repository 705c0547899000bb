/*
 * Progress step that leaves the match flow: Excute drops the match-server connection, clears the
 * manager's current step with StartProgress(null), then clears the matching flag; OnTimeOut does
 * nothing.
 */
using Assets.Lib.netProgress;
using Assets.Scripts.UI.Match;
using lib.singleton;
using NetworkModule;
using UnityEngine;
namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class MatchProgressBackToGame : AbsNetProgress
    {
        public override void Excute()
        {
            Singleton<NetworkSystem>.instance.DisconnectServer(NetworkDefine.MATCH_SERVER);
            Singleton<MatchDataManager>.instance.StartProgress(null);
            Singleton<MatchDataManager>.instance.isMatching = false;
        }

        public override void OnTimeOut()
        {
            
        }
    }
}
