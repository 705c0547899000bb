/*
 * Changes the item's legend display to mLegend over 0.6 seconds, passing progress as time /
 * totalTime.
 */
using UnityEngine;

namespace Assets.Scripts.UI.Rank
{
    public class AniChangeLegend : AbsRankAnimation
    {
        private int mLegend;
        public AniChangeLegend(TournamentItem _item, int _legend)
            : base(_item, 0.6f)
        {
            mLegend = _legend;
        }

        public override void SetTime(float _time)
        {
            mItem.ChangeLegend(mLegend, _time / totalTime);
        }
    }
}
