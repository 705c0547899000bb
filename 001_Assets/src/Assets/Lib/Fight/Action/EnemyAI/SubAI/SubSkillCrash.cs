/*
 * Boss charge skill. On each frame it ticks a hit checker that was built once from the config and
 * shares this skill's data. It moves along the fixed direction at the config move divided by the
 * config time, scaled down by SPEED_SCALE.
 */
using Lib.Fight;
using Lib.Role;
using lib.exportConfig;
using UnityEngine;
using Lib.Fight.Data;

namespace Assets.Lib.Fight.Action.EnemyAI.SubAI
{
    public class SubSkillCrash : AbsSubAI
    {
        private BossSkillConfig mConfig;
        private AbsSubAI mCheckHit;

        private Vector2 mDirect;

        public SubSkillCrash(BossSkillConfig _cfg, Vector2 _direct)
        {
            mConfig = _cfg;
            mDirect = _direct;
        }

        public override void OnLogicFrame(int _deltaTime)
        {
            if (mCheckHit == null)
            {
                mCheckHit = new SubAICheckHit(mConfig.timePoint, mConfig.rangeType, mConfig.param1, mConfig.param2, mConfig.damage);
                mCheckHit.SetData(mData);
            }
            mCheckHit.OnLogicFrame(_deltaTime);

            // Speed is recomputed and reapplied on every frame, so it replaces any speed set
            // elsewhere while the skill runs.
            mData.speed = (mConfig.move * 1f / mConfig.time) / global::Lib.Define.GlobalDefine.SPEED_SCALE;

            mData.SetDirect(mDirect);

            base.OnLogicFrame(_deltaTime);
        }

    }
}
