/*
 * Keeps the bot shooting at one enemy while a walk-around helper holds it between 2 and 5 units
 * away. On each frame it ends as soon as the target cannot be targeted or the line to it is
 * blocked. Otherwise it lazily creates both helpers with the bot's data and runs the shooter
 * first.
 */
using UnityEngine;
using lib.singleton;
using Lib.Role;
using Assets.Scripts.Scene;
using System.Collections.Generic;

namespace Assets.Lib.Fight.Action.PlayerAI.SubAI
{
    public class PlayerAIAttackEnemy : AbsPlayerAI
    {
        private IRole mTarget;
        private PlayerAIShoot mShoot;
        private PlayerAIWalkAround mWalkAround;

        public PlayerAIAttackEnemy(IRole _role)
        {
            mTarget = _role;
        }

        public override void OnLogicFrame(int _deltaTime)
        {
            base.OnLogicFrame(_deltaTime);

            if (mTarget.canBeTarget == false)
            {
                AIEnd = true;
                return;
            }

            if (Singleton<MapDataMgr>.instance.CheckBlockWithLine(mData.logicMoveData.position, mTarget.position, new List<int>() { 0 }))
            {
                AIEnd = true;
                return;
            }

            if (mShoot == null)
            {
                mShoot = new PlayerAIShoot(mTarget);
                mShoot.SetData(mData);
            }

            if (mWalkAround == null)
            {
                mWalkAround = new PlayerAIWalkAround() { minDistance = 2, maxDistance = 5 };
                mWalkAround.SetData(mData);
            }

            mShoot.OnLogicFrame(_deltaTime);

            // The target position is refreshed on every frame before the walk-around runs, so it
            // follows a moving target.
            mWalkAround.targetPos = mTarget.position;
            mWalkAround.OnLogicFrame(_deltaTime);
        }
    }
}
