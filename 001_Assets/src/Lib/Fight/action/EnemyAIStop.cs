/*
 * Holds its owner still by setting a zero movement direction on every logic frame.
 */
using Assets.Lib.Fight.Action.EnemyAI.SubAI;
using UnityEngine;

namespace Lib.Fight.action
{
    public class EnemyAIStop : AbsEnemyAI
    {
        AbsSubAI mCurSubAI = new SubAIPause() { pauseTime= 2000 };

        public override void OnLogicFrame(int _deltaTime)
        {
            mData.SetDirect(Vector3.zero);
        }
    }
}
