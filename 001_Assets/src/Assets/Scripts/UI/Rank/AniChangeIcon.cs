/*
 * Changes the item's icon over 0.8 seconds. Progress passes as time / totalTime, so 0.4 seconds
 * gives 0.5.
 */
using UnityEngine;

namespace Assets.Scripts.UI.Rank
{
    public class AniChangeIcon : AbsRankAnimation
    {
        private string mNewIcon;
        public AniChangeIcon(TournamentItem _item, string _icon)
            : base(_item, 0.8f)
        {
            mNewIcon = _icon;
        }

        public override void SetTime(float _time)
        {
            mItem.PlayChangeIcon(mNewIcon, _time / totalTime);
        }
    }
}
