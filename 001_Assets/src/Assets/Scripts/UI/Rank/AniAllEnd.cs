/*
 * Final 0.3-second step whose SetTime does nothing, so it only adds a short tail at the end of a
 * group.
 */
using UnityEngine;
using Assets.Lib.Animation;

namespace Assets.Scripts.UI.Rank
{
    public class AniAllEnd : AbsTimePointAnimation
    {
        public AniAllEnd()
        {
            totalTime = 0.3f;
        }

		public override void SetTime(float _time)
        {
		}
    }
}
