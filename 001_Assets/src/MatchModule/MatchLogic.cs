/*
 * Handles the client side of joining a match server, which the network layer knows by id 4.
 * SetData stores the search result from the login side; LoginServer then connects, and
 * OnConnectMatch announces the connection through GlobalDispatcher. The send methods carry the
 * stored player id and join code. Of the registered replies, the online reply builds the match's
 * players and the others only dispatch game events. Recorded games reuse the online setup through
 * OnRecordStart.
 */
using lib.callback;
using System;
using Lib.Data;
using NetworkModule;
using UnityEngine;
using com.msg;
using Lib.Role;
using Assets.Scripts.Map;
using Assets.Scripts.UI.Login;
using lib.Manager;
using lib.singleton;
using Lib.Fight.Data;
using Assets.Scripts.UI.RoleData;
using lib.utils;
using Assets.Lib.Event;
using Lib.DebugUtils;

namespace MatchModule
{
    class MatchLogic : Singleton<MatchLogic>
    {
        /// <summary>
        /// Server id shared by the connect callback, ConnectServer and every SendMsg here.
        /// </summary>
        private const int MATCH_IDENTIFY = 4;

	    private String m_strAddress;
	    private int m_iPort;
	    private MsgSearchCombat_SC msgSearch;
        private int m_idPlayer;
        private String m_preStrPassword;
        
        public MatchLogic()
	    {
	        m_iPort = 0;
	        // Registered once, when the singleton is constructed.
	        Singleton<NetworkSystem>.instance.RegisterConnectFun(MATCH_IDENTIFY, OnConnectMatch);
            MsgCallback.RegisterMsg<MsgCombatOnline_SC>(OnGetBackMsg);
            MsgCallback.RegisterMsg<MsgCombatInit_SC>(OnGetCombatInit);
            MsgCallback.RegisterMsg<MsgCombatReOnline_SC>(OnCombatReOnline);

	    }

        public void LoginServer()
	    {
	        // Port 0 means SetData has not yet supplied a server, so nothing connects.
	        if(m_iPort == 0)
	        {
		        return;
	        }
            // Player id and join code are copied here, not in SetData, and are reused by
            // SendCombatOnline and SendCombatReOnline.
            m_idPlayer = msgSearch.player_id;
            m_preStrPassword = msgSearch.join_code;
		    Debug.Log("开始连接Match服务器");
		    Singleton<NetworkSystem>.instance.ConnectServer(MATCH_IDENTIFY, m_strAddress, m_iPort, true);
	    }

        private void OnConnectMatch()
        {
            Singleton<GlobalDispatcher>.instance.Dispatch("GameEvent.ConnectMatchServer");
        }

        public void SendCombatOnline()
        {
            MsgCombatOnline_CS msg = new MsgCombatOnline_CS();
            msg.player_id = m_idPlayer;
            msg.join_code = m_preStrPassword;
            Singleton<NetworkSystem>.instance.SendMsg(MATCH_IDENTIFY, msg);
        }

        public void SendCombatReOnline()
        {
            MsgCombatReOnline_CS msg = new MsgCombatReOnline_CS();
            msg.player_id = m_idPlayer;
            msg.join_code = m_preStrPassword;
            Debug.Log("发送ReOnline的消息");
            Singleton<NetworkSystem>.instance.SendMsg(MATCH_IDENTIFY, msg);
        }

        public void OnRecordStart(object objMsg)
        {
            // Feeds a recorded online message through the live handler, using the match server id.
            OnGetBackMsg(objMsg, MATCH_IDENTIFY);
        }
        
        //收到服务器发回来的数据
        private void OnGetBackMsg(object objMsg, int idServer)
        {
            Singleton<GameControl>.instance.OnGameInit();
            FightLog.CreateLog();
            FightLog.StartPath("GetBackMsg");
            MsgCombatOnline_SC msg = (MsgCombatOnline_SC)objMsg;
            GameRecordData.OnGameStart(msg);
            // Seeds RandomUtils from the server message, so later draws, such as the exp point
            // spawn rolls and flight angles, follow this seed.
            RandomUtils.RandomSeed = msg.random_seed;
            Debug.LogError("OnGetBackMsg：玩家数量" + msg.enter_list.Count);
            foreach(CompetitorEnterInfo info in msg.enter_list)
            {
                // When a record is playing, the local player id is switched to each entrant in
                // turn and player data reset before that entrant's data is set; the last entrant's
                // id remains afterward.
                if(GameRecordData.IsPlayRecord)
                {
                    Singleton<LoginDataManager>.instance.playerId = info.player_id;
                    Singleton<PlayerDataManager>.instance.Reset();
                }
                Debug.LogError("OnGetBackMsg：" + "增加玩家：" + info.player_id);
                FightLog.Log("OnGetBackMsg：", "增加玩家：", info.player_id);
                Singleton<PlayerDataManager>.instance.SetPlayerName(info.player_id, info.player_name);
                Singleton<PlayerDataManager>.instance.SetClientMode(info.player_id, info.client_mode);
                // rank_star is stored as the player's difficult exp.
                Singleton<PlayerDataManager>.instance.SetDifficultExp(info.player_id, info.rank_star);
                Singleton<PlayerManager>.instance.AddPlayer(info.player_id, new Vector3(info.x_pos, info.y_pos, 0));
            }
            FightLog.EndPath();
            Singleton<GlobalDispatcher>.instance.Dispatch("GameEvent.CombatOnLine");
            
            return;
        }



        private void OnCombatReOnline(object objMsg, int idServer)
        {
            // The message content is not read; only the event is dispatched.
            MsgCombatReOnline_SC msg = (MsgCombatReOnline_SC)objMsg;
            Singleton<GlobalDispatcher>.instance.Dispatch("GameEvent.CombatReOnline");
        }
        
        public void SendCombatInit()
        {
            Debug.Log("发送MsgCombatInit_CS");
            MsgCombatInit_CS msg = new MsgCombatInit_CS();
            Singleton<NetworkSystem>.instance.SendMsg(MATCH_IDENTIFY, msg);
        }

        private void OnGetCombatInit( object objMsg ,int idServer)
        {
            Debug.Log("收到MsgCombatInit_SC");
            Singleton<GlobalDispatcher>.instance.Dispatch("GameEvent.CombatInit");
        }

        //设置从login到match服务器的数据
        public void SetData(MsgSearchCombat_SC _msg)
        {
            // Kept for LoginServer, which reads player_id and join_code from it.
            msgSearch = _msg;

            m_strAddress = _msg.address;
            m_iPort = _msg.port;
        }
    }
}
