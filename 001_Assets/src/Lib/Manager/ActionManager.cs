/*
 * Forwards the nature, logic and display ticks to every IAction registered through AddAction, and
 * stops forwarding once RemoveAction drops it from the shared ListForUpdate. The logic pass is
 * also wrapped in a FightLog path and timed into ProfilerTime.ActionMgrTime.
 */
namespace lib.Manager
{
	using lib.singleton;
	using Lib.List;
	using System.Collections.Generic;
	using Lib.Fight.action;
	using Lib.DebugUtils;
	using lib.utils;
	using WELDAREX.UI.Component.Data;

	public class ActionManager : Singleton<ActionManager>, WELDAREX.UI.Component.Data.ITick, WELDAREX.UI.Component.Data.INatureAnimation, WELDAREX.UI.Component.Data.ILogicItem, WELDAREX.UI.Component.Data.IDisplayItem	
	{
		private readonly ListForUpdate<IAction> m_logicAction = new ListForUpdate<IAction>();

		public void OnLogicFrame(int _deltaTime)
		{
			FightLog.StartPath("ActionLogic");
			TimeUtils.GetStartTime(ProfilerTime.ActionMgr);
			// isUpdate is true only while the loop runs, so any AddAction or RemoveAction made
			// from an action's callback happens while it is set. The count is re-read on each
			// step.
			this.m_logicAction.isUpdate = true;
			List<IAction> list = this.m_logicAction.list;
			for (int i = 0; i < list.Count; i++)
			{
				list[i].OnLogicFrame(_deltaTime);
			}
			this.m_logicAction.isUpdate = false;
			ProfilerTime.ActionMgrTime = TimeUtils.GetDeltaTime(ProfilerTime.ActionMgr);
			FightLog.EndPath();
		}

		public void OnDisplayFrame(int _deltaTime)
		{
			this.m_logicAction.isUpdate = true;
			List<IAction> list = this.m_logicAction.list;
			for (int i = 0; i < list.Count; i++)
			{
				list[i].OnDisplayFrame(_deltaTime);
			}
			this.m_logicAction.isUpdate = false;
		}

		public void OnDisplayFrameEnd()
		{
		}

		public void OnNatureFrame(int _deltaTime)
		{
			this.m_logicAction.isUpdate = true;
			List<IAction> list = this.m_logicAction.list;
			for (int i = 0; i < list.Count; i++)
			{
				list[i].OnNatureFrame(_deltaTime);
			}
			this.m_logicAction.isUpdate = false;
		}

		public void AddAction(IAction _logicMoveData)
		{
			this.m_logicAction.Add(_logicMoveData);
		}

		public void RemoveAction(IAction _logicMoveData)
		{
			this.m_logicAction.Remove(_logicMoveData);
		}
	}
}
