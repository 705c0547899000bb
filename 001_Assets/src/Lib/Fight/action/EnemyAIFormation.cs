/*
 * Decides what a formation member enemy does next. Each frame it first advances the current
 * sub-AI, and only when there is none or it reports AIEnd does it choose a new one, so a new state
 * starts running on the following frame. While the leader lives, the member holds its offset from
 * the leader unless a player is within searchRange, in which case it follows or attacks. Once the
 * leader is gone, it behaves like a lone enemy: wandering, approaching, following or attacking.
 */
using UnityEngine;
using Lib.Fight.action;
using Lib.Role;
using SubAI = Assets.Lib.Fight.Action.EnemyAI.SubAI;


namespace Lib.Fight.action
{
    public class EnemyAIFormation : AbsEnemyAI
    {
        /// <summary>
        /// Cleared here once the leader's Hp reaches 0.
        /// </summary>
        public IRole leader;
        /// <summary>
        /// Offset from the leader that SubAIFormation keeps.
        /// </summary>
        public Vector3 leaderOffset;
        private SubAI.AbsSubAI mCurSubAI;
        public override void OnLogicFrame(int _deltaTime)
        {
            if (this.mCurSubAI != null)
            {
                this.mCurSubAI.OnLogicFrame(_deltaTime);
            }

            if (this.mCurSubAI == null || this.mCurSubAI.AIEnd == true)
            {
                if (this.leader != null && this.leader.Hp > 0)
                {
                    // SearchPlayer only returns players within viewRange, so the distance bands
                    // below apply inside that limit.
                    IRole p = SearchPlayer();
                    if (p == null)
                    {
                        this.mCurSubAI = new SubAI.SubAIFormation()
                        {
                            _myTarget = leader,
                            offset = leaderOffset,
                            minRange = this.mData.searchRange
                        };
                    }
                    else
                    {
                        float d = Vector3.Distance(p.position, this.mData.logicMoveData.position);
                        // Bands while the leader is alive: beyond searchRange keep formation;
                        // between attackRange and searchRange follow for up to 3000; within
                        // attackRange attack.
                        if (d > this.mData.searchRange)
                        {
                            this.mCurSubAI = new SubAI.SubAIFormation()
                            {
                                _myTarget = leader,
                                offset = leaderOffset,
                                minRange = this.mData.searchRange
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
                    return;
                }
                else
                {
                    // 敌人死了
                    leader = null;
                    // Because leader was cleared, every later choice takes this branch.
                    IRole p = SearchPlayer();
                    if (p == null)
                    {
                        // 正常
                        this.RandomOneDirect();
                        // No player in view: head to a random point and keep going for 2000 before
                        // choosing again.
                        this.mCurSubAI = new SubAI.SubAIPause()
                        {
                            pauseTime = 2000
                        };
                    }
                    else
                    {
                        float d = Vector3.Distance(p.position, this.mData.logicMoveData.position);
                        // Beyond searchRange the member approaches for up to 3000 instead of
                        // holding formation.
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
                    // The new state gets this enemy's data here and first ticks on the next frame.
                    this.mCurSubAI.SetData(this.mData);
                }
            }
        }


    }
}
