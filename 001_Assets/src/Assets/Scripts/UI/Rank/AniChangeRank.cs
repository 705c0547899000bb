/*
 * Moves the item to a new tournament over 0.8 seconds. The icon change runs for the whole
 * duration, while the star change runs only in a narrower middle window.
 */
using UnityEngine;
using Assets.Scripts.Data;

namespace Assets.Scripts.UI.Rank
{
    public class AniChangeRank : AbsRankAnimation
    {
        private LadderTournament mEndTournament;
        private int mEndStarCount;
        private bool mHasInit;
        public AniChangeRank(TournamentItem _item, LadderTournament _tournament, int _count)
            : base(_item)
        {
            mEndTournament = _tournament;
            mEndStarCount = _count;
            totalTime = 0.8f;
        }

        public override void SetTime(float _time)
        {
            // This setup runs on the first SetTime call rather than in the constructor. It records
            // the item's star info, then sets the star layout to the end tournament's totals.
            if (!mHasInit)
            {
                mHasInit = true;
                mItem.RecordPreStarInfo();
                mItem.SetStarCount(mEndTournament.totalStar, mEndStarCount, mEndTournament.legend);
            }
            mItem.PlayChangeIcon(mEndTournament.cfg.icon, _time / totalTime);
            // Star progress is 2t/T − 0.5, clamped to 0 to 1. With T = 0.8 it is 0 at 0.2 s, 0.5
            // at 0.4 s and 1 at 0.6 s, so the stars change between those two times.
            float _f = (2f * _time / totalTime - 0.5f);
            if (_f < 0f)
            {
                _f = 0f;
            }
            if (_f > 1f)
            {
                _f = 1f;
            }
            mItem.PlayChangeStar(_f);
        }

        /// <summary>
        /// Both changes are forced to their final state, so the item ends fully changed even if the
        /// last frame fell short of totalTime.
        /// </summary>
        public override void AnimationEnd()
        {
            mItem.PlayChangeIcon(mEndTournament.cfg.icon, 1f);
            mItem.PlayChangeStar(1f);
        }
    }
}
