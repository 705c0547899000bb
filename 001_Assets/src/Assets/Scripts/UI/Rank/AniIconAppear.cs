/*
 * Fades in the item's icon over 0.2 seconds, passing progress as time / totalTime.
 */
using UnityEngine;

namespace Assets.Scripts.UI.Rank
{
    public class AniIconAppear : AbsRankAnimation
    {
        public AniIconAppear(TournamentItem _item)
            : base(_item, 0.2f)
        { }

        public override void SetTime(float _time)
        {
            mItem.IconAppear(_time / totalTime);
        }
    }
}
