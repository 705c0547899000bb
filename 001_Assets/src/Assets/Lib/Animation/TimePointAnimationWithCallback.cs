/*
 * Forwards time to a float callback. SetTime passes the requested time through and AnimationEnd
 * passes totalTime; both do nothing when the callback is null. totalTime is set once, in the
 * constructor.
 */
using lib.callback;

namespace Assets.Lib.Animation
{
    public class TimePointAnimationWithCallback : AbsTimePointAnimation
    {
        Callback<float> mCallback;
        public TimePointAnimationWithCallback(Callback<float> _callback, float _totalTime)
        {
            totalTime = _totalTime;
            mCallback = _callback;
        }
        public override void SetTime(float _time)
        {
            if (mCallback != null)
            {
                mCallback.Invoke(_time);
            }
        }
        public override void AnimationEnd()
        {
            if (mCallback != null)
            {
                mCallback.Invoke(totalTime);
            }
        }
    }
}
