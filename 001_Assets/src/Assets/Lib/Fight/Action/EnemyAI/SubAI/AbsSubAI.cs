/*
 * Base type for enemy sub-behaviours. It gives each state access to the enemy's data through
 * AbsAction, plus an AIEnd flag that owning AIs poll to know when to pick the next state. It also
 * holds shared movement helpers. AbsEnemyAI derives from it, so top-level enemy AIs reuse the same
 * helpers.
 */
using System.Collections.Generic;
using Lib.Fight.action;
using lib.singleton;
using Lib.Role;
using lib.Manager;
using UnityEngine;
using Lib.Define;
using lib.utils;


namespace Assets.Lib.Fight.Action.EnemyAI.SubAI
{
    public class AbsSubAI : AbsAction<lib.Data.EnemyData>
    {

        protected int bp;
        public bool AIEnd { get; set; }


        public IRole _myTarget;

        /// <summary>
        /// Returns the nearest player whose canBeTarget is true and who is within viewRange, or
        /// null if there is none. On equal distance the earlier player in the list is kept.
        /// </summary>
        protected IRole SearchPlayer()
        {
            List<IRole> plist = Singleton<PlayerManager>.instance.GetPlayerList();
            float dis2 = 100000;
            IRole tar = null;
            foreach (IRole p in plist)
            {
                if (p.canBeTarget == false)
                {
                    continue;
                }
                float d = Vector3.Distance(this.mData.logicMoveData.position, p.position);
                if (d > this.mData.viewRange)
                {
                    continue;
                }
                if (tar == null)
                {
                    tar = p;
                    dis2 = d;
                }
                else if (dis2 > d)
                {
                    dis2 = d;
                    tar = p;
                }
            }
            return tar;
        }

        /// <summary>
        /// Requires _myTarget to be set; only the direction changes, not the speed.
        /// </summary>
        protected void MoveToTarget()
        {

            Vector3 target = _myTarget.position;

            Vector3 dir = target - this.mData.logicMoveData.position;
            this.mData.SetDirect(dir);
        }

        protected void RandomOneDirect()
        {
            this._myTarget = null;
            // Clears the target and heads toward a random point, with x drawn between
            // WalkRangeMin.x and .z and y between .y and .w.
            Vector3 target = new Vector3(RandomUtils.Range(GlobalDefine.WalkRangeMin.x, GlobalDefine.WalkRangeMin.z),
                                         RandomUtils.Range(GlobalDefine.WalkRangeMin.y, GlobalDefine.WalkRangeMin.w),
                                         0);

            Vector3 dir = target - this.mData.logicMoveData.position;
            this.mData.SetDirect(dir);
        }
    }
}

namespace Lib.Fight.action
{
    public abstract class AbsEnemyAI : Assets.Lib.Fight.Action.EnemyAI.SubAI.AbsSubAI
    {
    }
}
