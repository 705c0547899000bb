/*
 * Shows the legend value over 0.6 seconds, passing progress as time / totalTime.
 */
using UnityEngine;

namespace Assets.Scripts.UI.Rank
{
    public class AniShowLegend : AbsRankAnimation
    {
        private int mLegend;
        public AniShowLegend(TournamentItem _item, int _legend)
            : base(_item, 0.6f)
        {
            mLegend = _legend;
        }

        public override void SetTime(float _time)
        {
            mItem.ShowLegend(mLegend, _time / totalTime);
        }
    }
}
