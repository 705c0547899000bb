/*
 * Boss throw skill, with the same flow as the charge skill. On each frame it ticks a hit checker
 * built once from the config, sets speed from the config move over time scaled by SPEED_SCALE, and
 * faces the given direction.
 */
using Lib.Fight;
using Lib.Role;
using lib.exportConfig;
using UnityEngine;

namespace Assets.Lib.Fight.Action.EnemyAI.SubAI
{
    public class SubSkillThrow : AbsSubAI
    {
        private BossSkillConfig mConfig;
        private AbsSubAI mCheckHit;

        private Vector2 mDirect;

        public SubSkillThrow(BossSkillConfig _cfg, Vector2 _direct)
        {
            mConfig = _cfg;
            mDirect = _direct;
        }

        public override void OnLogicFrame(int _deltaTime)
        {
            if (mCheckHit == null)
            {
                // The checker is created on the first frame, after SubAIUseSkill has passed the
                // data in through SetData, so the checker gets that same data.
                mCheckHit = new SubAICheckHit(mConfig.timePoint, mConfig.rangeType, mConfig.param1, mConfig.param2, mConfig.damage);
                mCheckHit.SetData(mData);
            }
            mCheckHit.OnLogicFrame(_deltaTime);

            mData.speed = (mConfig.move * 1f / mConfig.time) / global::Lib.Define.GlobalDefine.SPEED_SCALE;

            mData.SetDirect(mDirect);

            base.OnLogicFrame(_deltaTime);
        }

    }
}
