/*
 * Steers its owner along the crown event's waypoints and reports success after the last one. The
 * crown boss is looked up on each frame until it is found. Only then is the waypoint list copied,
 * so removing reached points leaves the manager's list unchanged.
 */
using System.Collections.Generic;
using Assets.Lib.Fight.Manager.Event;
using lib.singleton;
using lib.utils;
using lib.config;
using UnityEngine;

using lib.exportConfig;

namespace Lib.Fight.action
{
    public class EnemyAISendCrown : AbsEnemyAI
    {
        private Lib.Role.Enemy mTarget;

        private List<Vector3> mTargetPointList;
        private Vector3 mNextTarget;

        public override void OnLogicFrame(int _deltaTime)
        {
            if (mTarget == null)
            {
                mTarget = Singleton<CrownBossEventManager>.instance.GetCrownBoss();
            }
            if (mTarget != null)
            {
                if (mTargetPointList == null)
                {
                    mTargetPointList = new List<Vector3>();
                    mTargetPointList.AddRange(Singleton<CrownBossEventManager>.instance.posList);
                }
                if (mTargetPointList.Count <= 0) return;

                mNextTarget = mTargetPointList[0];
                // A waypoint counts as reached within 3 units. It is removed, and the owner turns
                // toward the next one in the same frame.
                if (Vector3.Distance(mData.logicMoveData.position, mNextTarget) < 3f)
                {
                    mTargetPointList.RemoveAt(0);
                    if (mTargetPointList.Count <= 0)
                    {
                        // After the final waypoint, SendSuccess is called once; later frames
                        // return early at the empty-list check.
                        Singleton<CrownBossEventManager>.instance.SendSuccess();
                        return;
                    }
                    mNextTarget = mTargetPointList[0];
                }
                mData.SetDirect((mNextTarget - mData.logicMoveData.position).normalized);
            }
        }
    }
}
