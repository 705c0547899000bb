/*
 * Handles game-server messages for login completion, client response bracketing, combat frames and
 * matchmaking. The constructor registers one handler per message type in MsgCallback's static
 * table, so each handler later runs when DispatchMsg sees that type. Handlers cast the message and
 * update singletons such as GameLogic, LoginDataManager and PlayerDataManager, or raise named
 * GlobalDispatcher events.
 */
using NetworkModule;
using lib.singleton;
using com.msg;
using lib.utils;
using Assets.Lib.Event;
using Assets.Scripts.UI.Login;
using Assets.Scripts.UI.RoleData;
using Lib.Fight.Manager;

namespace NetworkModule
{
	public class GameCallback
	{
		private bool m_firstThrow = true;
		/// <summary>
		/// Public and static: setting it to the current TimeUtils.GetTime() value mutes combat
		/// frames for the next 1000 units of that clock.
		/// </summary>
		public static int mStopPushFrameTime = 0;

		public GameCallback()
		{
			MsgCallback.RegisterMsg<PlayerInfo>(OnPlayerInfo);
			MsgCallback.RegisterMsg<MsgPlayerOnline>(OnMsgPlayerOnline);
			MsgCallback.RegisterMsg<MsgGameClientResponseEnd>(OnMsgGameClientResponseEnd);
			MsgCallback.RegisterMsg<MsgGameClientResponseBegin>(OnMsgGameClientResponseBegin);
			MsgCallback.RegisterMsg<GMPrint>(OnGMPrint);
			MsgCallback.RegisterMsg<CombatFrameInfo>(OnCombatFrameInfo);
			MsgCallback.RegisterMsg<MsgSearchCombat_SC>(OnMsgSearchCombat_SC);
			MsgCallback.RegisterMsg<MsgBeginCombat_SC>(OnMsgBeginCombat_SC);
		}

		/// <summary>
		/// Player state is stored and the login server connection dropped before EnterGameSuccess
		/// fires, so listeners already see the player id and info.
		/// </summary>
		private void OnPlayerInfo(object objMsg, int idServer)
		{
			PlayerInfo kResponse = objMsg as PlayerInfo;
			Singleton<GameLogic>.instance.m_idPlayer = kResponse.player_id;
			Singleton<LoginDataManager>.instance.playerId = kResponse.player_id;
			if (kResponse.self_card != null)
			{
				Singleton<LoginDataManager>.instance.SetServerName(kResponse.self_card.player_name);
			}
			Singleton<PlayerDataManager>.instance.selfData.SetPlayerInfo(kResponse);
			Singleton<NetworkSystem>.instance.DisconnectServer(NetworkDefine.LOGIN_SERVER);
			UnityEngine.Debug.Log("enter game ok!! playerId:" + kResponse.player_id);
			Singleton<GlobalDispatcher>.instance.Dispatch("GameEvent.EnterGameSuccess");
		}

		private void OnMsgPlayerOnline(object objMsg, int idServer)
		{
			UnityEngine.Debug.Log("PlayerReEnter");
			Singleton<GlobalDispatcher>.instance.Dispatch("GameEvent.ReEnterGameSuccess");
		}

		private void OnMsgGameClientResponseEnd(object objMsg, int idServer)
		{
			MsgGameClientResponseEnd kResponse = objMsg as MsgGameClientResponseEnd;
			// The response is tied to GAME_SERVER whatever idServer delivered it.
			Singleton<NetworkSystem>.instance.EndResponse(NetworkDefine.GAME_SERVER, kResponse.client_msg);
		}

		private void OnMsgGameClientResponseBegin(object objMsg, int idServer)
		{
			MsgGameClientResponseBegin kResponse = objMsg as MsgGameClientResponseBegin;
			Singleton<NetworkSystem>.instance.BeginResponse(NetworkDefine.GAME_SERVER, kResponse.client_msg);
		}

		private void OnGMPrint(object objMsg, int idServer)
		{
			GMPrint gmPrint = objMsg as GMPrint;
			UnityEngine.Debug.Log(gmPrint.print);
		}

		private void OnCombatFrameInfo(object objMsg, int idServer)
		{
			// Example: with mStopPushFrameTime 5000, frames arriving while GetTime() is below 6000
			// are dropped. At its default 0, only the first 1000 units are muted.
			if (TimeUtils.GetTime() < mStopPushFrameTime+1000)
			{
				return;
			}
			CombatFrameInfo frameInfo = objMsg as CombatFrameInfo;
			// The event fires before the frame is pushed to GameLogic and then FrameMsgManager.
			Singleton<GlobalDispatcher>.instance.Dispatch("GameEvent.ReceiveActionInfo");
			Singleton<GameLogic>.instance.PushFrameAction(frameInfo);
			Singleton<FrameMsgManager>.instance.PushFrameAction(frameInfo);
		}

		private void OnMsgSearchCombat_SC(object objMsg, int idServer)
		{
			com.msg.MsgSearchCombat_SC msgSearchCombat_SC = objMsg as com.msg.MsgSearchCombat_SC;
			Singleton<GlobalDispatcher>.instance.Dispatch("GameEvent.MatchSuccess", msgSearchCombat_SC);
		}

		/// <summary>
		/// Only logs; the combat-start message changes no state.
		/// </summary>
		private void OnMsgBeginCombat_SC(object objMsg, int idServer)
		{
			UnityEngine.Debug.Log("受到战斗开始消息：OnMsgBeginCombat_SC 这里已经不做处理了");
		}

	}
}
