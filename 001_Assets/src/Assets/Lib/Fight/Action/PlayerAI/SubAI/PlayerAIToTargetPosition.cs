/*
 * Moves an AI-controlled player along a grid path to a fixed position while a PlayerAIRandomShoot
 * fires at nearby roles. The path is requested from MapGridMgr once, on the first logic frame, and
 * then consumed front to back; the behaviour ends when no path was found, the path was empty, or
 * every waypoint has been passed.
 */
using Assets.Scripts.Scene;
using lib.singleton;
using UnityEngine;
using System.Collections.Generic;
namespace Assets.Lib.Fight.Action.PlayerAI.SubAI
{
    public class PlayerAIToTargetPosition : AbsPlayerAI
    {
        private Vector3 mTargetPosition;
        private List<Vector3> mPosList;
        private PlayerAIRandomShoot mRandomShoot;
        public PlayerAIToTargetPosition(Vector3 _target)
        {
            mTargetPosition = _target;
        }


        public override void OnLogicFrame(int _deltaTime)
        {
            base.OnLogicFrame(_deltaTime);
            if (null == mPosList)
            {
                mPosList = Singleton<MapGridMgr>.instance.GetPath(mData.logicMoveData.position, mTargetPosition);
            }
            if (null == mPosList || mPosList.Count <= 0)
            {
                 AIEnd = true;
                return;
            }
            Vector3 pos = mPosList[0];
            float dis = Vector3.Distance(pos, mData.logicMoveData.position);
            // Within one frame's travel, speed times milliseconds over 1000, the waypoint is
            // dropped, and on that frame the move direction is left as it was.
            if (dis <= _deltaTime / 1000f * mData.speed)
            {
                mPosList.RemoveAt(0);
            }
            else
            {
                Vector2 moveDir = (pos - mData.logicMoveData.position).normalized;
                mData.SetMoveDir(moveDir);
            }
            if (null == mRandomShoot)
            {
                mRandomShoot = new PlayerAIRandomShoot();
                mRandomShoot.SetData(mData);
            }
            mRandomShoot.OnLogicFrame(_deltaTime);
        }
    }
}
