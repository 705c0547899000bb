/*
 * Steers an enemy toward its target once, with a random skew, then keeps checking. The sub-AI ends
 * when the target is dead, when bp passes time, or when the enemy is within minRange of the
 * target.
 */
using lib.utils;
using UnityEngine;

namespace Assets.Lib.Fight.Action.EnemyAI.SubAI
{
    public class SubAIApproach : AbsSubAI
    {
        public int time;
        public float minRange;

        private bool mHasChangeDirect;

        public override void OnLogicFrame(int _deltaTime)
        {
            bp += _deltaTime;

            if (_myTarget.Hp <= 0)
            {
                AIEnd = true;
                return;
            }

            if (bp > time)
            {
                bp = 0;
                AIEnd = true;
            }

            if (!mHasChangeDirect)
            {
                Vector3 direct = _myTarget.position - mData.logicMoveData.position;
                float angle = Mathf.Atan2(direct.y, direct.x);
                // The skew is within ±π/3 (±60°). For a target straight to the right, angle is 0,
                // so the heading lands between -60° and 60°. The skew is picked only once per
                // instance, because mHasChangeDirect is never cleared.
                angle += RandomUtils.Range(-(Mathf.PI / 3), (Mathf.PI / 3));
                Vector3 newDirect = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);
                mData.SetDirect(newDirect);
                mHasChangeDirect = true;
            }

            float distance = Vector3.Distance(_myTarget.position, mData.logicMoveData.position);
            if(distance <= minRange)
            {
                AIEnd = true;
                return;
            }
        }

    }
}
