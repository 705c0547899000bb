/*
 * Plays child animations back to back as one timeline. AddAnimation appends a child and resets
 * totalTime to the sum of all children's durations. SetTime maps a group time onto the children,
 * and AddTime accumulates deltas into mCurTime before calling it. Each child whose end falls at or
 * before that time gets AnimationEnd once, and the first unfinished child receives the time
 * measured from its own start.
 */
using UnityEngine;
using System.Collections.Generic;
using lib.callback;
using Assets.Lib.Fight.Manager;

namespace Assets.Lib.Animation
{
    public class TimePointGroup : AbsTimePointAnimation
    {
        List<ITimePointAnimation> mAnimationList = new List<ITimePointAnimation>();

        float mCurTime;
        /// <summary>
        /// Index of the first child not yet ended. It only grows, so a child ended once is not
        /// ended again when time moves backwards and then forwards.
        /// </summary>
        int mCurAnimation;
        bool mAllEnd = false;
        public override void SetTime(float _time)
        {
            if (_time >= totalTime)
            {
                // mAllEnd is recomputed on every call, so it turns false again if time is set back
                // below totalTime.
                mAllEnd = true;
            }
            else
            {
                mAllEnd = false;
            }
            float holdTime = 0;
            for (int i = 0; i < mAnimationList.Count; i++)
            {
                // holdTime is child i's start on the group timeline. Example: with durations 1 and
                // 2 at time 1.5, child 0 (ending at 1) is ended and child 1 gets SetTime(0.5).
                float tempTime = holdTime + mAnimationList[i].totalTime;
                if (tempTime <= _time)
                {
                    if (i >= mCurAnimation)
                    {
                        mAnimationList[i].AnimationEnd();
                        mCurAnimation = i + 1;
                        UnityEngine.Debug.Log("第 " + i +" 个动画 播放完毕");
                    }
                }
                else
                {
                    float tempTotalTime = _time - holdTime;
                    mAnimationList[i].SetTime(tempTotalTime);
                    break;
                }
                holdTime = tempTime;
            }
        }

        public override void AnimationEnd()
        {
            mAnimationList[mAnimationList.Count - 1].AnimationEnd();
        }

        public void AddAnimation(ITimePointAnimation _ani)
        {
            mAnimationList.Add(_ani);
            float tempTotalTime = 0;
            for (int i = 0; i < mAnimationList.Count; i++)
            {
                tempTotalTime += mAnimationList[i].totalTime;
            }
            totalTime = tempTotalTime;
        }
        public void AddTime(float _deltaTime)
        {
            mCurTime += _deltaTime;
            SetTime(mCurTime);
        }
        public bool AllEnd
        {
            get { return mAllEnd; }
        }
    }
}
