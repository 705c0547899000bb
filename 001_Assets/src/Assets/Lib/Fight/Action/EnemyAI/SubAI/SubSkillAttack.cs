/*
 * Executes a boss attack skill. It lazily creates a hit checker from the skill's time point, range
 * and damage, sharing this skill's data, and ticks it on every frame. It also moves along the
 * fixed direction at a speed derived from the config.
 */
using Lib.Fight;
using Lib.Role;
using lib.exportConfig;
using UnityEngine;

namespace Assets.Lib.Fight.Action.EnemyAI.SubAI
{
    public class SubSkillAttack : AbsSubAI
    {
        private BossSkillConfig mConfig;
        private AbsSubAI mCheckHit;

        private Vector2 mDirect;

        public SubSkillAttack(BossSkillConfig _cfg, Vector2 _direct)
        {
            mConfig = _cfg;
            mDirect = _direct;
        }

        public override void OnLogicFrame(int _deltaTime)
        {
            if(mCheckHit == null)
            {
                mCheckHit = new SubAICheckHit(mConfig.timePoint, mConfig.rangeType, mConfig.param1, mConfig.param2, mConfig.damage);
                mCheckHit.SetData(mData);
            }
            mCheckHit.OnLogicFrame(_deltaTime);

            // A time or move of zero or less means standing still. A move of 600 over a time of
            // 1000 gives 0.6 / SPEED_SCALE.
            if (mConfig.time <= 0 || mConfig.move <= 0)
            {
                mData.speed = 0;
            }
            else
            {
                mData.speed = mConfig.move * 1f / mConfig.time / global::Lib.Define.GlobalDefine.SPEED_SCALE;
            }

            mData.SetDirect(mDirect);

            base.OnLogicFrame(_deltaTime);
        }
    }
}
