/*
 * Runs several flows at once and signals completion once: every child reports to OnFlowEnd, which
 * counts down a shared running total and fires the registered callbacks at zero.
 */
using System.Collections.Generic;
using lib.callback;
using UnityEngine;

namespace Assets.Scripts.UI.AddStar.SubAnimation
{
	/// <summary>
	/// Runs its flows all at once; the callbacks fire once the last of them has finished.
	/// </summary>
	public class FlowParallelConnection : AbsFlow
	{
		List<IFlow> mFlowList = new List<IFlow>();
		Callback mExcuteCallback;
		int mRunningCount;

		public FlowParallelConnection(params IFlow[] _flows)
		{
			mFlowList.AddRange(_flows);
			foreach (IFlow flow in mFlowList)
			{
				flow.AddExcuteCallback(OnFlowEnd);
			}
		}

		public override void Excute()
		{
			// Set before any child starts, since a child that finishes synchronously calls
			// OnFlowEnd at once; an empty list fires the callbacks immediately.
			mRunningCount = mFlowList.Count;
			if (mRunningCount == 0)
			{
				if (mExcuteCallback != null) mExcuteCallback();
				return;
			}
			foreach (IFlow flow in mFlowList)
			{
				flow.Excute();
			}
		}

		public override void AddExcuteCallback(Callback _callback)
		{
			mExcuteCallback += _callback;
		}

		void OnFlowEnd()
		{
			mRunningCount--;
			if (mRunningCount == 0 && mExcuteCallback != null) mExcuteCallback();
		}
	}
}
