/*
 * Progress step that settles the player's name on the game server before matchmaking. An empty
 * name falls back to the stored login name. A name with forbidden words shows a hint and clears
 * the progress. A name equal to the server name skips the request. Any other name is saved to
 * PlayerPrefs and sent in an edit request, and the reply hands over to MatchProgressStartMatch.
 */
using Assets.Lib.config;
using Assets.Lib.Fight.Manager;
using Assets.Lib.netProgress;
using Assets.Scripts.UI.Match;
using com.msg;
using lib.callback;
using lib.singleton;
using NetworkModule;
using ProtoBuf;
using UnityEngine;
namespace Assets.Scripts.UI.Login.LoginProgress
{
    public class MatchProgressChangePlayerName : AbsNetProgress
    {
        string mName;
        public MatchProgressChangePlayerName(string _name)
        {
            mName = _name;
        }

        public override void Excute()
        {
            ChangePlayerName();
        }

        public void ChangePlayerName()
        {
            if (string.IsNullOrEmpty(mName))
            {
                mName = Singleton<LoginDataManager>.instance.playerName;
            }
            if(ForbiddenWord.CheckHasForbiddenWord(mName))
            {
                Singleton<HintManager>.instance.ShowHint("名字中不能包含敏感词", HintStyle.OK);
                Singleton<MatchDataManager>.instance.StartProgress(null);
                return;
            }
            if(Singleton<LoginDataManager>.instance.serverName == mName)
            {
                // The start is deferred by 0.1 seconds through the delayer instead of being called
                // directly, so it runs after this Excute and this step's Destroy have returned.
                Singleton<DelayerManager>.instance.AddDelayer(0.1f, StartMatch, 1);
                Destroy();
                return;
            }
            Debug.Log("更改玩家名字" + mName);
            PlayerPrefs.SetString("PlayerName", mName);
            EditSelfCard_CS msg = new EditSelfCard_CS();
            msg.self_card = new RoleBase() { player_name = mName };
            Singleton<NetworkSystem>.instance.SendRequest(NetworkDefine.GAME_SERVER, msg, null, new Callback<IMessage, object, MsgRecvList>(ChangeNameCallback));
        }

        void ChangeNameCallback(ProtoBuf.IExtensible msgSend, object objParam, MsgRecvList msgRecv)
        {
            EditSelfCard_CS msg = (EditSelfCard_CS)msgSend;
            // The stored server name is read back from the sent message, so a later identical
            // entry takes the shortcut above.
            Singleton<LoginDataManager>.instance.SetServerName(msg.self_card.player_name);
            StartMatch();
        }

        void StartMatch()
        {
            Singleton<MatchDataManager>.instance.StartProgress(new MatchProgressStartMatch());
        }

        public override void OnTimeOut()
        {
            
        }
    }
}
