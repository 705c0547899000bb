/*
 * Singleton that holds at most one network state per slot id, game server (1) or match server (2),
 * and fans per-frame updates and dispatcher events out to them. SwitchProgress destroys the slot's
 * old state before starting the new one. AddNetProgressEvent subscribes to GlobalDispatcher once
 * per event name, and the listener forwards each event to every current state's OnEvent.
 */
using System.Collections.Generic;
using lib.callback;
using lib.singleton;
using Assets.Lib.Event;
using Assets.Scripts.UI;
using UnityEngine;
using System;
namespace Lib.netProgress
{
	public class NetWorkProgressMgr : Singleton<NetWorkProgressMgr>
	{
		/// <summary>
		/// 游戏服务器状态类型
		/// </summary>
		public const int GameServerProgress = 1;
		/// <summary>
		/// 匹配服务器状体类型
		/// </summary>
		public const int MatchServerProgress = 2;

		private Dictionary<int, AbsNetWorkProgress> mNetWorkProgressMap = new Dictionary<int, AbsNetWorkProgress>();

		private Dictionary<string, bool> mEventMap = new Dictionary<string, bool>();

		public void AddNetProgressEvent(string _event)
		{
			// The map prevents a second listener for the same name, which would make each state
			// see the event twice; this class never removes a listener.
			if (mEventMap.ContainsKey(_event))
			{
				return;
			}
			else
			{
				mEventMap.Add(_event, true);
			}
			Action _action = () => { UpdateEvent(_event); };
			Singleton<GlobalDispatcher>.instance.AddEventListener(_event, _action);
		}


		private void UpdateEvent(string _event)
		{
			// Looping over a list built from the values instead of the dictionary lets a handler
			// call SwitchProgress during the loop without changing the sequence being enumerated.
			List<AbsNetWorkProgress> _list = KGFUtility.ToDynList<AbsNetWorkProgress>(mNetWorkProgressMap.Values);
			foreach (AbsNetWorkProgress _a in _list)
			{
				if (_a != null)
				{
					_a.OnEvent(_event);
				}
			}
		}
		//每帧刷新
		public void Update()
		{
			List<AbsNetWorkProgress> _list = KGFUtility.ToDynList<AbsNetWorkProgress>(mNetWorkProgressMap.Values);
			foreach (AbsNetWorkProgress _a in _list)
			{
				if (_a != null)
				{
					_a.Update();
				}
			}
		}
		public void SwitchGameServerProgress(AbsNetWorkProgress _progress)
		{
			SwitchProgress(GameServerProgress, _progress);
		}
		public void SwitchMatchServerProgress(AbsNetWorkProgress _progress)
		{
			SwitchProgress(MatchServerProgress, _progress);
		}
		/// <summary>
		/// 切换状态
		/// </summary>
		/// <param name="_progressId"></param>
		/// <param name="_progress"></param>
		public void SwitchProgress(int _progressId, AbsNetWorkProgress _progress)
		{
			if (mNetWorkProgressMap.ContainsKey(_progressId))
			{
				AbsNetWorkProgress _o_progress = mNetWorkProgressMap[_progressId];
				if (_o_progress != null)
				{
					Debug.Log("上一个状态:" + _o_progress);
					_o_progress.Destroy();
				}
				mNetWorkProgressMap[_progressId] = _progress;
			}
			else
			{
				mNetWorkProgressMap.Add(_progressId, _progress);
			}
			// Passing null empties the slot: the key stays with a null value, which Update and
			// UpdateEvent skip.
			if (_progress != null)
			{
				Debug.Log("开始状态：" + _progress);
				_progress.Excute();
			}
			// The Login UI is refreshed after every switch, including a switch to null.
			Singleton<UIManager>.instance.UpdateUI(UIDefine.Login);
		}
	}
}
