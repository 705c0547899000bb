/*
 * Chases the target's position plus offset on each frame. It ends once time is exceeded, the
 * target is dead, or the distance to the target falls below minDistance or rises above
 * maxDistance.
 */
using lib.utils;
using UnityEngine;

namespace Assets.Lib.Fight.Action.EnemyAI.SubAI
{
    public class SubAIFollow : AbsSubAI
    {

        public Vector3 offset;

        public float minDistance;
        public float maxDistance;

        public int time;

        public override void OnLogicFrame(int _deltaTime)
        {
            bp += _deltaTime;
            if(bp > time)
            {
                AIEnd = true;
                return;
            }

            if (_myTarget.Hp > 0)
            {
                Vector3 direct = _myTarget.position + offset - mData.logicMoveData.position;
                mData.SetDirect(direct);

                // The distance is measured to the target itself, not to the offset point. The
                // offset changes where the enemy heads, but not when it stops.
                float distance = Vector3.Distance(_myTarget.position, mData.logicMoveData.position);
                if(distance < minDistance)
                {
                    AIEnd = true;
                    return;
                }

                if(distance > maxDistance)
                {
                    AIEnd = true;
                    return;
                }
            }
            else
            {
                AIEnd = true;
            }
        }
    }
}
