/*
 * Runs one boss skill by delegating to a child behaviour chosen from the skill config's type. The
 * config is loaded by id in the constructor. On the first frame the child is built and given this
 * skill's data, and from then on it is ticked on every frame. The skill ends when its own elapsed
 * time exceeds the config time or the child reports AIEnd, whichever comes first.
 */
using Lib.Fight;
using Lib.Role;
using lib.exportConfig;
using lib.config;
using lib.singleton;
using UnityEngine;

namespace Assets.Lib.Fight.Action.EnemyAI.SubAI
{
    public class SubAIUseSkill : AbsSubAI
    {
        private BossSkillConfig mCfg;
        private AbsSubAI mSubAI;
        private Vector2 mDirect;

        public SubAIUseSkill(int _skillId, Vector2 _direct)
        {
            mCfg = Singleton<ConfigManager>.instance.GetConfigByKey<BossSkillConfig>(ConfigIndex.BossSkill, _skillId);
            mDirect = _direct;
        }

        private int mTime;

        public override void OnLogicFrame(int _deltaTime)
        {
            if (mSubAI == null)
            {
                // Types 1, 2 and 3 map to the crash, throw and attack skills, and 6 and 7 reuse
                // the attack skill. Types 4 and 5 only set speed and direction, then wait out the
                // config time. Any other type waits 100.
                switch (mCfg.type)
                {
                    case 3:
                        {
                            mSubAI = new SubSkillAttack(mCfg, mDirect);
                            break;
                        }
                    case 1:
                        {
                            mSubAI = new SubSkillCrash(mCfg, mDirect);
                            break;
                        }
                    case 2:
                        {
                            mSubAI = new SubSkillThrow(mCfg, mDirect);
                            break;
                        }
                    case 4:
                        {
                            mData.speed = 0;
                            mData.SetDirect(mDirect);
                            mSubAI = new SubAIPause() {pauseTime = mCfg.time };
                            break;
                        }
                    case 5:
                        {
                            // cfg.speed is stored in thousandths, so 2500 becomes 2.5.
                            mData.speed = mData.cfg.speed / 1000f;
                            mData.SetDirect(mDirect);
                            mSubAI = new SubAIPause() { pauseTime = mCfg.time };
                            break;
                        }
                    case 6:
                    case 7:
                        {
                            mSubAI = new SubSkillAttack(mCfg, mDirect);
                            break;
                        }
                    default:
                        {
                            mSubAI = new SubAIPause() { pauseTime = 100 };
                            break;
                        }
                }

                // The child shares this skill's data, so its speed and direction changes apply to
                // the same owner.
                mSubAI.SetData(mData);
            }

            mSubAI.OnLogicFrame(_deltaTime);

            mTime += _deltaTime;
            // Elapsed time is counted after the child has run, with a strict comparison. A config
            // time of 1000 at 100 per frame ends the skill on the eleventh frame.
            if(mTime > mCfg.time)
            {
                AIEnd = true;
            }

            if (mSubAI.AIEnd)
            {
                AIEnd = true;
            }


            base.OnLogicFrame(_deltaTime);
        }
    }
}
