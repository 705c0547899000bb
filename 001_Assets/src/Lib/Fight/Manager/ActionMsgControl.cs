/*
 * Tracks the local player's combat action messages to the match server, resending any the server
 * has not echoed back and estimating round-trip ping from those it has. SendAction keeps one cache
 * entry per action id. OnReceiveFrame matches the server's frame actions against those entries,
 * and OnNatureFrame resends entries still unconfirmed when their timer runs out. The ping estimate
 * is static, clamped to 20–250, and sets the resend interval. Init must run first because it
 * creates the cache map.
 */
namespace Lib.Fight.Manager
{
	using com.msg;
	using lib.Manager;
	using lib.singleton;
	using lib.utils;
	using NetworkModule;
	using System.Collections.Generic;
	using UnityEngine;
	using WELDAREX.UI.Component.Data;

	public class ActionMsgControl : Singleton<ActionMsgControl>, WELDAREX.UI.Component.Data.ITick, WELDAREX.UI.Component.Data.INatureAnimation, WELDAREX.UI.Component.Data.ILogicItem, WELDAREX.UI.Component.Data.IDisplayItem	
	{
		public static int GetPingTime()
		{
			return (int)mPingTime;
		}

		public static bool PingWarming()
		{
			return mPingTime >= 150f;
		}

		public void Init()
		{
			this.mPingNum = 0;
			this.mOverTimeNum = 0;
			mPingTime = 100f;
			this.mActionCacheMap = new Dictionary<int, ActionMsgCache>();
		}

		public void PushPingTime(int _time)
		{
			this.mOverTimeNum = 0;
			if (this.mPingNum > 0)
			{
				// This is a running average that weights the old estimate by up to 10 samples.
				// With mPingNum 10, estimate 100 and a new sample of 210, the result is
				// (100*10+210)/11 = 110.
				mPingTime = (mPingTime * this.mPingNum + _time) / (this.mPingNum + 1);
				this.mPingNum++;
				// With the count held at 10, every later sample carries a weight of 1/11.
				if (this.mPingNum > 10)
				{
					this.mPingNum = 10;
				}
			}
			else
			{
				this.mPingNum = 1;
				mPingTime = (float)_time;
			}
			this.ClampPing();
		}

		private void OnSendMsgOverTime()
		{
			// A reply to a resent message cannot be tied to a single send, so the estimate is only
			// raised by one.
			mPingTime += 1f;
			if (this.mOverTimeNum > 5)
			{
				this.mOverTimeNum = 0;
				mPingTime += 10f;
			}
			this.ClampPing();
		}

		private void ClampPing()
		{
			mPingTime = Mathf.Clamp(mPingTime, ActionMsgControl.mMinPing, ActionMsgControl.mMaxPing);
		}

		public void OnReceiveFrame(CombatFrameInfo _frameInfo)
		{
			Lib.Role.Player mainPlayer = PlayerManager.instance.m_mainPlayer;
			if (mainPlayer == null)
			{
				return;
			}
			List<CombatActionInfo> actionList = _frameInfo.action_list;
			int id = mainPlayer.id;
			for (int i = 0; i < actionList.Count; i++)
			{
				if (actionList[i].player_id == id)
				{
					this.OnReceiveAction(actionList[i]);
				}
			}
		}

		/// <summary>
		/// 客户端请求是否有效
		/// </summary>
		private void OnReceiveAction(CombatActionInfo _combatActionInfo)
		{
			CombatActionInfo action = null;
			MsgCombatAction_CS msgCombatAction_CS = null;
			int action_id = _combatActionInfo.action_id;
			// Echoes for action ids with no entry are ignored. An echo whose data or position
			// differs from the latest send (beyond 0.0001 for coordinates) does not confirm it and
			// leaves the entry pending.
			if (this.mActionCacheMap.ContainsKey(action_id))
			{
				ActionMsgCache actionMsgCache = this.mActionCacheMap[action_id];
				msgCombatAction_CS = actionMsgCache.actionInfo;
				action = msgCombatAction_CS.action;
				if (action.action_data != _combatActionInfo.action_data)
				{
					return;
				}
				if (Mathf.Abs(action.x_pos - _combatActionInfo.x_pos) > 0.0001f)
				{
					return;
				}
				if (Mathf.Abs(action.y_pos - _combatActionInfo.y_pos) > 0.0001f)
				{
					return;
				}
				actionMsgCache.hasReceive = true;
				if (!actionMsgCache.resendMsg)
				{
					this.PushPingTime((int)(TimeUtils.GetTime() - actionMsgCache.sendTime));
				}
				else
				{
					this.OnSendMsgOverTime();
				}
			}
		}

		public void OnNatureFrame(int _deltaTime)
		{
			// Entries are never removed from the map; confirmed ones stay and are skipped by the
			// hasReceive check.
			foreach (int num in this.mActionCacheMap.Keys)
			{
				ActionMsgCache actionMsgCache = this.mActionCacheMap[num];
				if (!actionMsgCache.hasReceive)
				{
					actionMsgCache.resendTime -= (float)_deltaTime;
					if (actionMsgCache.resendTime < 0f)
					{
						// The next wait is 100 plus the current ping estimate, e.g. 200 with the
						// default ping of 100.
						actionMsgCache.resendTime = 100f + mPingTime;
						actionMsgCache.sendTime = TimeUtils.GetTime();
						actionMsgCache.resendMsg = true;
						NetworkSystem.instance.SendMsg(NetworkDefine.MATCH_SERVER, actionMsgCache.actionInfo);
					}
				}
			}
		}

		public void OnLogicFrame(int _deltaTime)
		{
		}

		public void OnDisplayFrame(int _deltaTime)
		{
		}

		public void OnDisplayFrameEnd()
		{
		}

		public void SendAction(int _actionId, int _actionData, float _x = 0f, float _y = 0f)
		{
			// Nothing is sent while a record is being played back.
			if (Lib.Fight.Data.GameRecordData.IsPlayRecord)
			{
				return;
			}
			CombatActionInfo action = null;
			MsgCombatAction_CS msgCombatAction_CS = null;
			ActionMsgCache actionMsgCache;
			// There is at most one pending message per action id. Sending the same id again reuses
			// the entry and overwrites its data, so the earlier message is no longer awaited.
			if (this.mActionCacheMap.ContainsKey(_actionId))
			{
				actionMsgCache = this.mActionCacheMap[_actionId];
			}
			else
			{
				action = new CombatActionInfo();
				msgCombatAction_CS = new MsgCombatAction_CS();
				actionMsgCache = new ActionMsgCache();
				actionMsgCache.actionInfo = msgCombatAction_CS;
				msgCombatAction_CS.action = action;
				this.mActionCacheMap.Add(_actionId, actionMsgCache);
			}
			actionMsgCache.hasReceive = false;
			actionMsgCache.resendMsg = false;
			actionMsgCache.resendTime = 100f + mPingTime;
			actionMsgCache.sendTime = TimeUtils.GetTime();
			msgCombatAction_CS = actionMsgCache.actionInfo;
			action = msgCombatAction_CS.action;
			action.action_id = _actionId;
			action.action_data = _actionData;
			action.x_pos = _x;
			action.y_pos = _y;
			NetworkSystem.instance.SendMsg(NetworkDefine.MATCH_SERVER, msgCombatAction_CS);
		}

		private Dictionary<int, ActionMsgCache> mActionCacheMap;

		/// <summary>
		/// Static, so GetPingTime and PingWarming can read it without the instance; Init resets it
		/// to 100.
		/// </summary>
		private static float mPingTime = 100f;

		private int mPingNum;

		private int mOverTimeNum;

		private static float mMaxPing = 250f;

		private static float mMinPing = 20f;
	}

	/// <summary>
	/// Holds per-action send state: the message, the time left before a resend, whether the last
	/// send was a resend, whether the server has echoed it, and the TimeUtils.GetTime send time.
	/// </summary>
	internal class ActionMsgCache
	{
		public MsgCombatAction_CS actionInfo;

		public float resendTime;

		public bool resendMsg;

		public bool hasReceive;

		public int sendTime;
	}
}
