/*
 * Concrete time-limited waits. OvertimeItemEvent counts the named GlobalDispatcher event as
 * success: it adds OnCallbackSuccess as a listener at construction and removes it in Destroy after
 * the base cleanup. OvertimeItemNormal adds nothing, so from outside the class hierarchy only its
 * timeout path can fire.
 */
using lib.callback;
using lib.singleton;
using Assets.Lib.Event;

namespace Assets.Lib.overtimeItem
{
    public class OvertimeItemEvent : AbsOvertimeItem
    {
        string mEventName;
        public OvertimeItemEvent(float _overTime, string _eventName, Callback _callback, Callback _failCallback) :base(_overTime, _callback, _failCallback)
        {
            mEventName = _eventName;
            Singleton<GlobalDispatcher>.instance.AddEventListener(_eventName, OnCallbackSuccess);
        }
        public override void Destroy()
        {
            base.Destroy();
            Singleton<GlobalDispatcher>.instance.RemoveEventListener(mEventName, OnCallbackSuccess);
        }
    }
    public class OvertimeItemNormal:AbsOvertimeItem
    {
        public OvertimeItemNormal(float _overTime, Callback _callback, Callback _failCallback) : base(_overTime, _callback, _failCallback)
        {
            
        }
    }
}
