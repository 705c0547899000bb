/*
 * Base class for rank-animation steps that each drive one TournamentItem. The two-argument
 * constructor also sets totalTime; the other one leaves it for the subclass to set.
 */
using UnityEngine;
using Assets.Lib.Animation;

namespace Assets.Scripts.UI.Rank
{
    public abstract class AbsRankAnimation : AbsTimePointAnimation
    {
        protected TournamentItem mItem;

        protected AbsRankAnimation(TournamentItem _item, float _time)
        {
            mItem = _item;
            totalTime = _time;
        }

        protected AbsRankAnimation(TournamentItem _item)
        {
            mItem = _item;
        }
    }
}
