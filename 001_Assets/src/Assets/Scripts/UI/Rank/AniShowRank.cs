/*
 * Shows the starting tournament as a nested group of steps. The icon appears, there is a
 * 0.35-second pause, and then either the stars appear (legend 0) or the legend value is shown. The
 * step's totalTime is taken from the inner group. The same time value received in SetTime is
 * forwarded to the group.
 */
using UnityEngine;
using Assets.Scripts.Data;
using Assets.Lib.Animation;

namespace Assets.Scripts.UI.Rank
{
    public class AniShowRank : AbsRankAnimation
    {
        private TimePointGroup mGroup;
        private LadderTournament mTournament;
        private bool mHasInit;
        public AniShowRank(TournamentItem _item, LadderTournament mPreTournament)
            : base(_item)
        {
            mTournament = mPreTournament;

            mGroup = new TimePointGroup();
            mGroup.AddAnimation(new AniIconAppear(mItem));
            mGroup.AddAnimation(new AniWaite(0.35f));
            if (mPreTournament.legend == 0)
            {
                mGroup.AddAnimation(new AniStarAppear(mItem, mPreTournament.totalStar, mPreTournament.restStar));
            }
            else
            {
                mGroup.AddAnimation(new AniShowLegend(mItem, mPreTournament.legend));
            }
            totalTime = mGroup.totalTime;
        }

        public override void SetTime(float _time)
        {
            if (!mHasInit)
            {
                // On the first call, the item is filled with the tournament and its icon and stars
                // are hidden, so the inner steps reveal them from nothing.
                Init();
            }
            Debug.Log("ShowRank:" + _time);
            mGroup.SetTime(_time);
        }

        void Init()
        {
            mHasInit = true;
            mItem.SetData(mTournament);
            mItem.HideIcon();
            mItem.HideStar();
        }
    }
}
