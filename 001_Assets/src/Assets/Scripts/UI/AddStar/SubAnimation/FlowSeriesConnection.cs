using System.Collections.Generic;
using lib.callback;
using UnityEngine;

namespace Assets.Scripts.UI.AddStar.SubAnimation
{
	/// <summary>
	/// Runs its flows one after another; the callbacks fire once the last of them has finished.
	/// </summary>
	public class FlowSeriesConnection :AbsFlow
	{
		List<IFlow> mFlowList = new List<IFlow>();
		Callback mExcuteCallback;
		int mCurIndex;

		public FlowSeriesConnection(params IFlow[] _flows)
		{
			mFlowList.AddRange(_flows);
			foreach (IFlow flow in mFlowList)
			{
				flow.AddExcuteCallback(ExcuteNext);
			}
		}

		public override void Excute()
		{
			mCurIndex = -1;
			ExcuteNext();
		}

		public override void AddExcuteCallback(Callback _callback)
		{
			mExcuteCallback += _callback;
		}

		void ExcuteNext()
		{
			mCurIndex++;
			if (mCurIndex < mFlowList.Count)
			{
				mFlowList[mCurIndex].Excute();
			}
			else if (mExcuteCallback != null)
			{
				mExcuteCallback();
			}
		}
	}
}
