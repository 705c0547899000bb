/*
 * Picks the next sub-behaviour for an ordinary enemy whenever the current one ends, after first
 * ticking the running one, so a new choice starts on the next frame. With no player in view it
 * stops and pauses. Otherwise it restores its configured speed and approaches, follows or attacks
 * depending on distance.
 */
using UnityEngine;
using Lib.Fight.action;
using Lib.Role;
using SubAI = Assets.Lib.Fight.Action.EnemyAI.SubAI;


namespace Lib.Fight.action
{
    public class EnemyAINormal : AbsEnemyAI
    {
        private SubAI.AbsSubAI mCurSubAI;
        public override void OnLogicFrame(int _deltaTime)
        {
            if (this.mCurSubAI != null)
            {
                this.mCurSubAI.OnLogicFrame(_deltaTime);
            }

            if (this.mCurSubAI == null || this.mCurSubAI.AIEnd == true)
            {
                IRole p = SearchPlayer();
                if (p == null)
                {
                    this.mData.speed = 0;
                    // Speed is zeroed, but the direction is re-set from the current
                    // logicMoveData.speed vector, so the facing holds during the 1000 pause.
                    this.mData.SetDirect(this.mData.logicMoveData.speed);

                    this.mCurSubAI = new SubAI.SubAIPause()
                    {
                        pauseTime = 1000
                    };
                }
                else
                {
                    // Config speed is stored scaled by 1000: cfg.speed 3000 gives 3.
                    mData.speed = this.mData.cfg.speed / 1000f;
                    float d = Vector3.Distance(p.position, this.mData.logicMoveData.position);
                    // Beyond searchRange approach for up to 3000; beyond attackRange follow;
                    // otherwise attack.
                    if (d > this.mData.searchRange)
                    {
                        this.mCurSubAI = new SubAI.SubAIApproach()
                        {
                            _myTarget = p,
                            minRange = this.mData.searchRange,
                            time = 3000
                        };
                    }
                    else if (d > this.mData.attackRange)
                    {
                        this.mCurSubAI = new SubAI.SubAIFollow()
                        {
                            _myTarget = p,
                            minDistance = this.mData.attackRange,
                            maxDistance = this.mData.outRange,
                            time = 3000
                        };
                    }
                    else
                    {
                        this.mCurSubAI = new SubAI.SubAIAttack()
                        {
                            _myTarget = p
                        };
                    }
                }
                this.mCurSubAI.SetData(this.mData);
            }
        }
    }
}
