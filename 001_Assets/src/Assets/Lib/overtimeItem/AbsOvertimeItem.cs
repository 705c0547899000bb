/*
 * Base for waiting on something with a time limit. The constructor stores a success callback and a
 * fail callback, and registers a delayer with DelayerManager for _overTime whose handler,
 * OnTimeOut, runs the fail callback. Subclasses call OnCallbackSuccess to run the success
 * callback. Firing one callback clears neither the other callback nor the delayer, so Destroy is
 * what stops further calls.
 */
using lib.callback;
using lib.singleton;
using Assets.Lib.Fight.Manager;

namespace Assets.Lib.overtimeItem
{
    public abstract class AbsOvertimeItem
    {
        float mOverTime;
        Callback mCallback;
        Callback mFailCallback;
        DelayItem mItem;
        protected AbsOvertimeItem(float _overTime, Callback _callback, Callback _failCallback)
        {
            mCallback = _callback;
            mFailCallback = _failCallback;
            mItem = Singleton<DelayerManager>.instance.AddDelayer(_overTime, new Callback(OnTimeOut), 1);
        }
        protected void OnTimeOut()
        {

            if (mFailCallback != null)
            {
                mFailCallback.Invoke();
            }
        }
        protected void OnCallbackSuccess()
        {
            if (mCallback != null)
            {
                mCallback.Invoke();
            }
        }
        public virtual void Destroy()
        {
            mCallback = null;
            mFailCallback = null;
            Singleton<DelayerManager>.instance.RemoveDelayer(mItem);
            mItem = null;
        }
    }
}
