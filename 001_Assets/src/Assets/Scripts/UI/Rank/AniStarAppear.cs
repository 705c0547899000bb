/*
 * Reveals stars over 0.6 seconds. On the first SetTime call it sets the layout to mTotalCount
 * slots with mStarCount lit and legend 0, and hides the stars. After that it passes progress as
 * time / totalTime.
 */
using UnityEngine;

namespace Assets.Scripts.UI.Rank
{
    public class AniStarAppear : AbsRankAnimation
    {
        private int mTotalCount;
        private int mStarCount;
        private bool mHasInit;
        public AniStarAppear(TournamentItem _item, int _totalCount, int _starCount)
            : base(_item, 0.6f)
        {
            mTotalCount = _totalCount;
            mStarCount = _starCount;
        }

        public override void SetTime(float _time)
        {
            if (!mHasInit)
            {
                mHasInit = true;
                mItem.SetStarCount(mTotalCount, mStarCount, 0);
                mItem.HideStar();
            }
            mItem.StarAppear(_time / totalTime);
        }
    }
}
