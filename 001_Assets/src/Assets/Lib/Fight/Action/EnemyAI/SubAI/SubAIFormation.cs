/*
 * Moves toward the target's position plus offset while the target is alive. It ends when the
 * target dies or when the player returned by SearchPlayer comes within minRange.
 */
using Lib.Fight;
using Lib.Role;
using UnityEngine;

namespace Assets.Lib.Fight.Action.EnemyAI.SubAI
{
    public class SubAIFormation : AbsSubAI
    {
        public Vector3 offset;
        public float minRange;

        public override void OnLogicFrame(int _deltaTime)
        {
            if (_myTarget.Hp > 0)
            {
                Vector3 direct = _myTarget.position + offset - mData.logicMoveData.position;
                mData.SetDirect(direct);

                IRole player = this.SearchPlayer();

                // There is no time limit: with no player found, it keeps holding formation.
                if (player != null)
                {
                    float playerDistance = Vector3.Distance(player.position, mData.logicMoveData.position);
                    if (playerDistance < minRange)
                    {
                        AIEnd = true;
                        return;
                    }
                }
            }
            else
            {
                AIEnd = true;
            }
        }
    }
}
