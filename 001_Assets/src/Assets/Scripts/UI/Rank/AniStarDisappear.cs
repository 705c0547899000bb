/*
 * Fades out the item's stars over 0.3 seconds, logging every call.
 */
using UnityEngine;

namespace Assets.Scripts.UI.Rank
{
    public class AniStarDisappear : AbsRankAnimation
    {
        public AniStarDisappear(TournamentItem _item)
            : base(_item, 0.3f)
        { }

        public override void SetTime(float _time)
        {
            Debug.Log("StarDisappear:" + _time);
            mItem.StarDisappear(_time / totalTime);
        }
    }
}
