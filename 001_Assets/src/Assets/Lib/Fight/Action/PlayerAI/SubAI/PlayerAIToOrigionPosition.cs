/*
 * Walks an AI-controlled player back to mData.origionPos by wrapping a PlayerAIToTargetPosition,
 * created on the first logic frame once mData has been set, and ends on the same frame the wrapped
 * mover ends.
 */
using Assets.Lib.Fight.Data;
using UnityEngine;

namespace Assets.Lib.Fight.Action.PlayerAI.SubAI
{
    public class PlayerAIToOrigionPosition :AbsPlayerAI
    {
        private PlayerAIToTargetPosition mToTargetPosition;
        public PlayerAIToOrigionPosition()
        {

        }

        public override void OnLogicFrame(int _deltaTime)
        {
            base.OnLogicFrame(_deltaTime);
            if (null == mToTargetPosition)
            {
                mToTargetPosition = new PlayerAIToTargetPosition(mData.origionPos);
                mToTargetPosition.SetData(mData);
            }
            mToTargetPosition.OnLogicFrame(_deltaTime);
            if (mToTargetPosition.AIEnd)
            {
                AIEnd = true;
            }
        }
    }
}
