/*
 * A pause of the given length; SetTime does nothing, so the group simply waits.
 */
using UnityEngine;
using Assets.Lib.Animation;

namespace Assets.Scripts.UI.Rank
{
    public class AniWaite : AbsTimePointAnimation
    {
        public AniWaite(float _time)
        {
            totalTime = _time;
        }

		public override void SetTime(float _time)
        {
		}
    }
}
