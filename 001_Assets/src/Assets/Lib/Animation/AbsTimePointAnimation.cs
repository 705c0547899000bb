/*
 * Base for animations driven by an absolute time: subclasses implement SetTime for a given moment,
 * and AnimationEnd by default jumps to the end by calling SetTime(totalTime).
 */
using UnityEngine;
using lib.callback;

namespace Assets.Lib.Animation
{
    public abstract class AbsTimePointAnimation : ITimePointAnimation
    {
        public float totalTime
        {
            get;
            protected set;
        }
        public virtual void AnimationEnd()
        {
            SetTime(totalTime);
        }
        public abstract void SetTime(float _time);
    }
}
