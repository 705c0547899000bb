/*
 * Base for a network state that keeps a list of pending entries, each waiting for a named event, a
 * timeout, or both. Update adds unscaled frame time to entries with a timeout and fires and
 * removes any whose time passes overTime; OnEvent fires and removes entries whose name matches.
 * Names registered through AddEvent or AddOverTimeEvent go to NetWorkProgressMgr, which routes
 * dispatcher events back into OnEvent.
 */
using System.Collections.Generic;
using lib.callback;
using Lib.overtimeItem;
using UnityEngine;
using lib.singleton;
using Assets.Scripts.UI;
namespace Lib.netProgress
{
	public class AbsNetWorkProgress
	{
		private List<OvertimeEvent> mOvertimeEvents = new List<OvertimeEvent>();

		public virtual void Excute()
		{

		}
		public virtual void Destroy()
		{

		}

		public virtual void OnTimeOut()
		{
		}

		public virtual void Update()
		{
			float _delta = Time.unscaledDeltaTime;
			for (int i = 0; i < mOvertimeEvents.Count; i++)
			{
				OvertimeEvent _event = mOvertimeEvents[i];
				if (_event.onTimeOut != null)
				{
					_event.curTime += _delta;
					if (_event.curTime > _event.overTime)
					{
						_event.onTimeOut();
						_event.onTimeOut = null;
						// For an AddOverTimeEvent entry, removal here also drops its event
						// handler, so only whichever of event or timeout comes first runs.
						mOvertimeEvents.RemoveAt(i);
						i--;
					}
				}
			}
		}

		public virtual void OnEvent(string _event)
		{
			for (int i = 0; i < mOvertimeEvents.Count; i++)
			{
				OvertimeEvent _e = mOvertimeEvents[i];
				if (_e.onEvent != null)
				{
					if (_e.eventName == _event)
					{
						_e.onEvent();
						_e.onEvent = null;
						mOvertimeEvents.RemoveAt(i);
						i--;
					}
				}
			}
		}

		/// <summary>
		/// 注册超时回调
		/// </summary>
		/// <param name="_time"></param>
		/// <param name="_callback"></param>
		protected void AddTimeOut(float _time, Callback _callback)
		{
			// An entry with neither callback would never match in Update or OnEvent and would stay
			// in the list.
			if (_callback == null)
			{
				return;
			}
			mOvertimeEvents.Add(new OvertimeEvent()
			{
				curTime = 0,
				overTime = _time,
				eventName = string.Empty,
				onEvent = null,
				onTimeOut = _callback,
			});
		}
		/// <summary>
		/// 注册事件回调
		/// </summary>
		/// <param name="_event"></param>
		/// <param name="_callback"></param>
		protected void AddEvent(string _event, Callback _callback)
		{
			// overTime float.MaxValue with no onTimeOut means the entry leaves only when its event
			// arrives.
			mOvertimeEvents.Add(new OvertimeEvent()
			{
				curTime = 0,
				overTime = float.MaxValue,
				eventName = _event,
				onEvent = _callback,
				onTimeOut = null,
			});
			Singleton<NetWorkProgressMgr>.instance.AddNetProgressEvent(_event);
		}

		protected void AddOverTimeEvent(float _time, string _event, Callback _onEvent, Callback _onTimeOut)
		{
			mOvertimeEvents.Add(new OvertimeEvent()
			{
				curTime = 0,
				overTime = _time,
				eventName = _event,
				onEvent = _onEvent,
				onTimeOut = _onTimeOut,
			});
			Singleton<NetWorkProgressMgr>.instance.AddNetProgressEvent(_event);
		}
	}
}
