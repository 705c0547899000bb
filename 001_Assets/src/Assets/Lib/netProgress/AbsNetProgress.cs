/*
 * Base for a network state that may hold a timeout item; Destroy releases that item once and
 * clears the field, so repeated Destroy calls do nothing.
 */
using Assets.Lib.overtimeItem;
namespace Assets.Lib.netProgress
{
	public abstract class AbsNetProgress
	{
		protected AbsOvertimeItem mOverTimeItem;
		/// <summary>
		/// 立刻进入网络状态
		/// </summary>
		public abstract void Excute();
		/// <summary>
		/// 超过最大时间未进入该状态
		/// </summary>
		public abstract void OnTimeOut();
		public virtual void Destroy()
		{
			if (mOverTimeItem != null)
			{
				mOverTimeItem.Destroy();
				mOverTimeItem = null;
			}
		}
	}
}
