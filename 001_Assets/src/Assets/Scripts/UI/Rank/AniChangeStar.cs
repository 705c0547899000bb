/*
 * Animates the star count from mPreStar to mEndStar in 0.2 seconds, passing progress as time /
 * totalTime. AnimationEnd sets progress 1 so the end count is always reached.
 */
using UnityEngine;

namespace Assets.Scripts.UI.Rank
{
    public class AniChangeStar : AbsRankAnimation
    {
        private int mPreStar;
        private int mEndStar;
        public AniChangeStar(TournamentItem _item, int _preStar, int _endStar)
            : base(_item)
        {
            mPreStar = _preStar;
            mEndStar = _endStar;
            if (_preStar > _endStar)
            {
                totalTime = 0.2f;
            }
            else
            {
                totalTime = 0.2f;
            }
        }

        public override void SetTime(float _time)
        {
            Debug.Log("AniChangeStar:" + _time);
            mItem.ChangeStar(mPreStar, mEndStar, _time / totalTime);
        }

        public override void AnimationEnd()
        {
            mItem.ChangeStar(mPreStar, mEndStar, 1f);
        }
    }
}
