/*
 * Keeps an AI-controlled player engaged with one target role. Each logic frame it ends itself once
 * the target can no longer be targeted or a Normal block cuts the straight line to it; otherwise
 * it aims and fires through a PlayerAIShoot and keeps its distance through a PlayerAIWalkAround.
 * Both helpers are created on the first frame and receive this behaviour's mData, so they steer
 * the same player.
 */
using Assets.Scripts.Scene;
using lib.Manager;
using lib.singleton;
using Lib.Define;
using Lib.Role;
using UnityEngine;
using System.Collections.Generic;
namespace Assets.Lib.Fight.Action.PlayerAI.SubAI
{
    public class PlayerAIAttackPlayer : AbsPlayerAI
    {
        private IRole mTarget;
        private

        PlayerAIShoot mShoot;
        private PlayerAIWalkAround mWalkAround;

        public PlayerAIAttackPlayer(IRole _role)
        {
            mTarget = _role;
        }


        public override void OnLogicFrame(int _deltaTime)
        {
            base.OnLogicFrame(_deltaTime);
            if (!mTarget.canBeTarget)
            {
                AIEnd = true;
                return;
            }
            if (Singleton<MapDataMgr>.instance.CheckBlockWithLine(mData.logicMoveData.position, mTarget.position, new List<int>() { (int)BlockType.Normal }))
            {
                AIEnd = true;
                return;
            }
            if (null == mShoot)
            {
                mShoot = new PlayerAIShoot(mTarget);
                mShoot.SetData(mData);
            }
            if (null == mWalkAround)
            {
                mWalkAround = new PlayerAIWalkAround();
                // The walk-around keeps the player between 5 and 10 units from the target, closing
                // in when farther and backing off when nearer.
                mWalkAround.minDistance = 5;
                mWalkAround.maxDistance = 10;
                mWalkAround.SetData(mData);
            }
            mShoot.OnLogicFrame(_deltaTime);

            //根据目标距离随机运行
            mWalkAround.targetPos = mTarget.position;
            mWalkAround.OnLogicFrame(_deltaTime);
        }

    }
}
