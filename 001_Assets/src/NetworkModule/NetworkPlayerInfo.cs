/*
 * Handles player-state traffic with the game and match servers. Init registers handlers that copy
 * server data into PlayerDataManager, then raise GlobalDispatcher events or refresh the UI so
 * views can read the new values. The static Request, Send and Change methods build client
 * messages. Most of them use SendMsg, which passes no callback. The name change uses SendRequest,
 * so its outcome is read in OnChangeCallback from the messages gathered during the reply. Handlers
 * only run after Init has been called.
 */
using com.msg;
using UnityEngine;
using Assets.Scripts.UI.Login;
using lib.config;
using lib.exportConfig;
using Assets.Lib.Event;
using Assets.Scripts.UI.RoleData;
using Assets.Scripts.UI;
using lib.singleton;
using Assets.Scripts.Data;
using lib.Manager;


namespace NetworkModule
{
    public class NetworkPlayerInfo
    {
        public NetworkPlayerInfo()
        {

        }
        //*********************************全局初始化动作*********************************
        public static void Init()
        {
            // Twelve handlers cover rank, errors, combat counts, experience, other players' info,
            // items and dress.
            MsgCallback.RegisterMsg<MsgCombatRank_SC>(OnCombatRank_SC);
            MsgCallback.RegisterMsg<MsgSelfRank_SC>(OnMsgSelfRank_SC);
            MsgCallback.RegisterMsg<MsgGameError_SC>(OnMsgGameError_SC);
            MsgCallback.RegisterMsg<MsgCombatCount_SC>(OnMsgCombatCount_SC);
            MsgCallback.RegisterMsg<MsgCombatCountInfo_SC>(OnMsgCombatCountInfo_SC);
            MsgCallback.RegisterMsg<MsgUpdateByServer>(OnUpdateByServer);
            MsgCallback.RegisterMsg<MsgCombatExp_SC>(OnGetCombatExp);
            MsgCallback.RegisterMsg<MsgSelfCombatExp_SC>(OnGetSelfCombatExp);
            MsgCallback.RegisterMsg<MsgCompertitorInfo_SC>(OnMsgCompertitorBaseInfo);
            MsgCallback.RegisterMsg<MsgAddSingleItem_SC>(OnAddSingleItem);
            MsgCallback.RegisterMsg<MsgDelSingleItem_SC>(OnDelSingleItem);
            MsgCallback.RegisterMsg<MsgUpdateDress_SC>(OnUpdateDress);

        }

        static void OnAddSingleItem(object objMsg, int idServer)
        {
            MsgAddSingleItem_SC msg = (MsgAddSingleItem_SC)objMsg;
            // Each item is added on its own; an empty list changes nothing.
            foreach (var item in msg.single_item)
            {
                PlayerDataManager.instance.selfData.AddSingleItem(item);
            }
        }

        static void OnDelSingleItem(object objMsg, int idServer)
        {
            // Items are removed one by one in the order listed.
            MsgDelSingleItem_SC msg = (MsgDelSingleItem_SC)objMsg;
            foreach (var item in msg.single_item)
            {
                PlayerDataManager.instance.selfData.RemoveSingleItem(item);
            }
        }

        static void OnUpdateDress(object objMsg, int idServer)
        {
            MsgUpdateDress_SC msg = (MsgUpdateDress_SC)objMsg;
            // Each dress entry in the list is applied in turn.
            foreach (var item in msg.dress_list)
            {
                PlayerDataManager.instance.selfData.UpdateDress(item);
            }
        }




        static void OnMsgCompertitorBaseInfo(object objMsg, int idServer)
        {
            MsgCompertitorInfo_SC msg = (MsgCompertitorInfo_SC)objMsg;
            Debug.LogError("收到玩家具体信息：" + msg.player_id);
            // Details for another player are stored under that player's id, not in selfData.
            PlayerData data = PlayerDataManager.instance.GetOrAddPlayer(msg.player_id);
            data.ReceiveDressList(msg.online_info.dress_list);
            // The record is flagged as filled in before the view is refreshed below.
            data.hasGetData = true;
            data.Exp = msg.offline_info.player_exp;
            // Existing weapon skills are not cleared here, unlike in OnGetSelfCombatExp, so
            // weapons absent from this message keep their earlier values.
            foreach (var item in msg.offline_info.weapon_exp)
            {
                data.SetWeaponSkill(item.weapon_id, item.weapon_exp);
            }
            PlayerManager.instance.UpdatePlayerView( msg.player_id);
        }

        static void OnGetCombatExp(object objMsg, int idServer)
        {
            MsgCombatExp_SC msg = (MsgCombatExp_SC)objMsg;
            // Nothing from the message is stored; only the event is raised.
            GlobalDispatcher.instance.Dispatch("GameEvent.ReceiveExpInfo");
        }

        static void OnGetSelfCombatExp(object objMsg, int idServer)
        {
            MsgSelfCombatExp_SC msg = (MsgSelfCombatExp_SC)objMsg;
            Debug.LogError("收到玩家的Exp信息："+msg.self_card.player_exp+"是否是玩家自己：" + (msg.player_id == LoginDataManager.instance.playerId));
            // Replies about any other player are logged and then ignored.
            if (msg.player_id != LoginDataManager.instance.playerId)
                return;
            // hasReceiveNewExp is set so later code can tell that fresh experience data has
            // arrived.
            PlayerDataManager.instance.selfData.Exp = msg.self_card.player_exp;
            PlayerDataManager.instance.selfData.hasReceiveNewExp = true;

            // The skill list is cleared first and then rebuilt from weapon_use, so weapons missing
            // from this reply lose their old values.
            PlayerDataManager.instance.selfData.weaponSkill.Clear();
            for (int i = 0; i < msg.weapon_use.Count; i++)
            {
                PlayerDataManager.instance.selfData.SetWeaponSkill
                    (msg.weapon_use[i].weapon_id, msg.weapon_use[i].weapon_exp);
            }
            // The login UI is refreshed and the event raised only after all self data has been
            // written.
            UIManager.instance.UpdateUI(UIDefine.Login);
            GlobalDispatcher.instance.Dispatch("GameEvent.ReceiveEnterExpInfo");
        }

        static void OnUpdateByServer(object objMsg, int idServer)
        {
            MsgUpdateByServer msg = objMsg as MsgUpdateByServer;
            // A single key/value pair is applied through the generic setter, whatever the key
            // names.
            PlayerDataManager.instance.selfData.SetPlayerInfoValue(msg.key, msg.value);
            Debug.LogWarning("服务器更新玩家数据：" + msg.key + " value:" + msg.value);
        }
		static void OnMsgSelfRank_SC(object objMsg, int idServer)
		{
			MsgSelfRank_SC msg = objMsg as MsgSelfRank_SC;
			// Both rank values are stored before the event, so listeners read the new rank and
			// star count.
			PlayerDataManager.instance.selfData.legendRank = msg.rank_legend;
			PlayerDataManager.instance.selfData.curStar = msg.rank_star;
			Debug.Log("收到玩家等级信息：" + PlayerDataManager.instance.selfData.legendRank + " star:" + PlayerDataManager.instance.selfData.curStar);
			GlobalDispatcher.instance.Dispatch ("GameEvent.ReceiveRankInfo");
		}
		static void OnCombatRank_SC(object objMsg, int idServer)
		{
			Debug.Log ("受到MsgCombatRank_SC");
			GlobalDispatcher.instance.Dispatch ("GameEvent.SendRankSuccess");
		}
		static void OnMsgGameError_SC(object objMsg, int idServer)
		{
			MsgGameError_SC msg = objMsg as MsgGameError_SC;
            // error_id 0 means no error, the same meaning OnChangeCallback gives it, so such
            // messages are dropped without logging.
            if (msg.error_id == 0)
                return;
			Debug.Log ("收到MsgGameError_SC:"+msg.error_id);
			// Any nonzero id is shown to the player through LogManager.
			LogManager.instance.ShowError (msg.error_id);
		}

        public static void RequestSelfRank()
        {
            Debug.Log("申请玩家等级信息");
            MsgGetSelfRank_CS msg = new MsgGetSelfRank_CS();
			msg.player_id = LoginDataManager.instance.playerId;
            NetworkSystem.instance.SendMsg(NetworkDefine.GAME_SERVER, msg);
        }

        public static void OnMsgCombatCount_SC(object objMsg, int idServer)
        {
            Debug.Log("受到gCombatCount_SC");
            // Only the event is raised; nothing is read from the message.
            GlobalDispatcher.instance.Dispatch("GameEvent.ReceiveGameCount");
        }

        public static void RequestCombatCountInfo()
        {
            Debug.Log("申请玩家数据");
            MsgGetCombatCount_CS msg = new MsgGetCombatCount_CS();
            msg.player_id = LoginDataManager.instance.playerId;
            NetworkSystem.instance.SendMsg(NetworkDefine.GAME_SERVER, msg);
        }

        /// <summary>
        /// The counts are only written to the log; none of them are stored.
        /// </summary>
        static void OnMsgCombatCountInfo_SC(object objMsg, int idServer)
        {
            MsgCombatCountInfo_SC msg = (MsgCombatCountInfo_SC)objMsg;
            string str = "";
            foreach (var item in msg.count_list)
            {
                str += "武器：" + item.weapon_id + " 杀人数：" + item.kill_cnt + " 时间：" + item.kill_cnt;
            }
            Debug.Log("玩家统计信息：" + str);
        }

        public static void SendPlayerEvent(int _event)
        {
            MsgPlayerEvent_CS msg = new MsgPlayerEvent_CS();
            // The event id is sent as given, without any check.
            msg.event_id = _event;
            NetworkSystem.instance.SendMsg(NetworkDefine.GAME_SERVER, msg);
        }

        public static void ChangeOnlyName(string _name)
        {
            MsgChangeOnlyName_CS msgChangeName = new MsgChangeOnlyName_CS();
            Debug.Log("修改玩家唯一名：" + _name);
            msgChangeName.new_name = _name;
            // Unlike the other requests, this one waits for the full reply, which is handled in
            // OnChangeCallback.
            NetworkSystem.instance.SendRequest(NetworkDefine.GAME_SERVER, msgChangeName, null, OnChangeCallback);
        }

        static void OnChangeCallback(ProtoBuf.IMessage _msg, object _obj, MsgRecvList _list)
        {
            MsgChangeOnlyName_CS msgChangeName = (MsgChangeOnlyName_CS)_msg;
            // Takes the first error message gathered during the reply; the name change has
            // succeeded only when its id is 0.
            MsgGameError_SC msg1 = (MsgGameError_SC)_list.GetOneMsg(MsgGameError_SC.__msg_id, 0);
            if (msg1.error_id == 0)
            {
                // A LoginResult with ret_code 0 is needed as well before the local name is
                // changed.
                LoginResult loginResult = (LoginResult)_list.GetOneMsg(LoginResult.__msg_id, 0);
                if (loginResult == null)
                {
                    // With no LoginResult the change is only logged, and the local name stays as
                    // it was.
                    Debug.Log("修改玩家唯一名成功！！ 但是没有收到LoginResult");
                    return;
                }
                else
                {
                    if (loginResult.ret_code == 0)
                    {
                        Debug.Log("修改玩家唯一名成功！！");

                        // The new name comes from the sent request, which the callback receives
                        // back as _msg.
                        PlayerDataManager.instance.selfData.onlyName = msgChangeName.new_name;
                    }
                    else
                    {
                        Debug.LogError("改变玩家唯一名错误：" + loginResult.ret_string);
                    }
                }
            }
            else
            {
                Debug.LogError("改变玩家唯一名错误：" + msg1.error_id);
            }
        }

        public static void RequestPlayerExpInfo()
        {
            Debug.LogError("请求玩家自己的经验值信息！");
            MsgGetSelfCombatExp_CS msgGetExp = new MsgGetSelfCombatExp_CS();
            msgGetExp.player_id = LoginDataManager.instance.playerId;
            NetworkSystem.instance.SendMsg(NetworkDefine.GAME_SERVER, msgGetExp);
        }

        public static void RequestPlayerInfo(int _playerId)
        {
            Debug.LogError("申请玩家具体信息：" + _playerId);
            MsgGetCompertitorInfo_CS msg = new MsgGetCompertitorInfo_CS();
            msg.player_id = _playerId;
            // This request goes to the match server, while the others here go to the game server.
            NetworkSystem.instance.SendMsg(NetworkDefine.MATCH_SERVER, msg);
        }

        public static void RequestChangeDress(int _dressId)
        {
            ItemConfig dressConfig = ConfigManager.instance.GetConfigByKey<ItemConfig>(ConfigIndex.Item, _dressId);
            // Items whose item_type1 is not CanvasType.WEAPON are refused with a log message and
            // no send.
            if (dressConfig.item_type1 != (int)CanvasType.WEAPON)
            {
                Debug.LogError("请求穿上非穿着的物品");
                return;
            }
            // item_type2 of the item's config is sent as the slot the dress is worn in.
            int part = dressConfig.item_type2;
            MsgChangeDress_CS msgSend = new MsgChangeDress_CS();
            msgSend.dress = new DressInfo();
            msgSend.dress.dress_id=_dressId;
            msgSend.dress.dress_part = part;
            NetworkSystem.instance.SendMsg(NetworkDefine.GAME_SERVER, msgSend);
        }

        public static void RequestUnUseDress(int _dressId)
        {
            // Unequipping is only sent for an item the player currently has in use.
            if (!PlayerDataManager.instance.selfData.CheckInUse(_dressId))
            {
                Debug.LogError("玩家要卸下没有在使用的物品");
                return;
            }
            ItemConfig dressConfig = ConfigManager.instance.GetConfigByKey<ItemConfig>(ConfigIndex.Item, _dressId);
            if (dressConfig.item_type1 != (int)CanvasType.WEAPON)
            {
                Debug.LogError("请求卸下非穿着的物品");
                return;
            }
            int part = dressConfig.item_type2;
            MsgChangeDress_CS msgSend = new MsgChangeDress_CS();
            msgSend.dress = new DressInfo();
            // Id 0 is sent for the item's slot; this is the only difference from the message
            // RequestChangeDress sends.
            msgSend.dress.dress_id = 0;
            msgSend.dress.dress_part = part;
            NetworkSystem.instance.SendMsg(NetworkDefine.GAME_SERVER, msgSend);
        }
    }
}
