/*
 * Runs boss enemies through a config-driven skill loop. EnemyAIBossCrown and EnemyAIBossNormal
 * each wrap an EnemyAIBossState for their stage. That state picks every next action from
 * BossSkillConfig rows grouped by stage: an opening skill, then chained or weighted-random skills
 * chosen by distance to the selected player, with pauses and walks in between. On death it plays
 * an optional death skill and then flags the enemy for destruction. Each skill runs as a
 * SubAIUseSkill with a sprite animation stretched over the skill's duration, and the grouped
 * config table is built once and shared by all bosses.
 */
using System.Collections.Generic;
using UnityEngine;
using Lib.Fight.action;
using Lib.Role;
using lib.exportConfig;

using lib.singleton;
using lib.Manager;
using lib.config;
using lib.utils;
using Assets.Scripts.Scene;
using lib.Data;
using SubAI = Assets.Lib.Fight.Action.EnemyAI.SubAI;

namespace Lib.Fight.action
{
    public class EnemyAIBossCrown : AbsEnemyAI
    {
        private SubAI.AbsSubAI mAIState;

        public override void OnLogicFrame(int _deltaTime)
        {
            this.mData.showHP = true;
            this.mData.showCrown = true;
            // A fresh stage-2 state replaces the old one whenever it reports AIEnd, so the opening
            // skill plays again. The state's own step runs before the base update.
            if (this.mAIState == null || this.mAIState.AIEnd == true)
            {
                this.mAIState = new EnemyAIBossState(2);
                this.mAIState.SetData(this.mData);
            }

            this.mAIState.OnLogicFrame(_deltaTime);
            base.OnLogicFrame(_deltaTime);
        }
    }

    public class EnemyAIBossNormal : AbsEnemyAI
    {
        private SubAI.AbsSubAI mAIState;
        public override void OnLogicFrame(int _deltaTime)
        {
            this.mData.showHP = true;
            this.mData.showCrown = false;
            // Created once; the stage-1 state is never replaced here, even if it sets AIEnd.
            if (this.mAIState == null)
            {
                this.mAIState = new EnemyAIBossState(1);
                this.mAIState.SetData(this.mData);
            }

            this.mAIState.OnLogicFrame(_deltaTime);
            base.OnLogicFrame(_deltaTime);
        }
    }

    public class EnemyAIBossSleep : AbsEnemyAI
    {
        /// <summary>
        /// Only sets display flags; no skills, movement or targeting run in this AI.
        /// </summary>
        public override void OnLogicFrame(int _deltaTime)
        {
            this.mData.showHP = true;
            this.mData.hasShield = true;
        }
    }
    public class EnemyAIBossState : AbsEnemyAI
    {
        /// <summary>
        /// Config rows keyed by BossSkillConfig.state, filled lazily by InitConfigDic and shared by
        /// every boss instance.
        /// </summary>
        public static Dictionary<int, List<BossSkillConfig>> mConfigDic;

        /// <summary>
        /// Returns a skill id for the given stage and distance, or 0 when no row qualifies. The
        /// stage must have at least one row in the table, otherwise the indexing below throws.
        /// </summary>
        public static int RandomOneBossSkill(float _distance, int _state)
        {


            // While the debug skill-range tool is active, a queued skill id is returned once and
            // then cleared, bypassing rate and distance.
            if (Singleton<myDebug.SkillRangeManager>.instance.isInDebug == true)
            {
                if (Singleton<myDebug.SkillRangeManager>.instance.nextSkill > 0)
                {
                    int k = Singleton<myDebug.SkillRangeManager>.instance.nextSkill;
                    Singleton<myDebug.SkillRangeManager>.instance.nextSkill = 0;
                    return k;
                }
            }

            InitConfigDic();

            Dictionary<int, int> rateBounds = new Dictionary<int, int>();
            List<int> keyList = new List<int>();

            int rate = 0;
            // Builds cumulative weights. E.g. rates 3 and 5 give bounds 3 and 8, and r in [0,8)
            // picks the first for r<3. A skill id listed twice would make rateBounds.Add throw.
            for (int i = 0; i < EnemyAIBossState.mConfigDic[_state].Count; i++)
            {
                // Config distances are divided by 1000 before comparing: distanceMin 2000 and
                // distanceMax 6000 accept distances 2 to 6 inclusive.
                if (EnemyAIBossState.mConfigDic[_state][i].rate > 0
                    && EnemyAIBossState.mConfigDic[_state][i].distanceMin / 1000f <= _distance
                    && EnemyAIBossState.mConfigDic[_state][i].distanceMax / 1000f >= _distance)
                {
                    rate += EnemyAIBossState.mConfigDic[_state][i].rate;
                    int key = EnemyAIBossState.mConfigDic[_state][i].id;
                    rateBounds.Add(key, rate);
                    keyList.Add(key);
                }
            }
            if (rateBounds.Count <= 0)
            {
                return 0;
            }
            int r = RandomUtils.Range(0, rate);
            for (int i = 0; i < keyList.Count; i++)
            {
                if (rateBounds[keyList[i]] > r)
                {
                    return keyList[i];
                }
            }
            // Reached only if r is not below the final cumulative bound.
            return 0;
        }

        /// <summary>
        /// Returns the first row of the stage with the given type, in the table's list order, or 0
        /// if there is none.
        /// </summary>
        private static int GetSkillByType(int _state, int _type)
        {
            InitConfigDic();
            for (int i = 0; i < EnemyAIBossState.mConfigDic[_state].Count; i++)
            {
                if (EnemyAIBossState.mConfigDic[_state][i].type == _type)
                {
                    return EnemyAIBossState.mConfigDic[_state][i].id;
                }
            }
            return 0;
        }

        private static void InitConfigDic()
        {
            // Built only on first use; the table is never rebuilt afterwards.
            if (EnemyAIBossState.mConfigDic == null)
            {
                EnemyAIBossState.mConfigDic = new Dictionary<int, List<BossSkillConfig>>();
                var cfgList = Singleton<ConfigManager>.instance.GetConfigDic<BossSkillConfig>(ConfigIndex.BossSkill);
                foreach (var pair in cfgList)
                {
                    var cfg = pair.Value as BossSkillConfig;
                    if (!EnemyAIBossState.mConfigDic.ContainsKey(cfg.state))
                    {
                        EnemyAIBossState.mConfigDic.Add(cfg.state, new List<BossSkillConfig>());
                    }
                    EnemyAIBossState.mConfigDic[cfg.state].Add(cfg);
                }
            }
        }

        public EnemyAIBossState(int _state)
        {
            this.mState = _state;
        }

        /// <summary>
        /// A positive _limitHP makes the state end itself once HP falls below it. The one-argument
        /// constructor leaves it at 0, which disables that check.
        /// </summary>
        public EnemyAIBossState(int _state, int _limitHP)
        {
            this.mState = _state;
            this.mLimitHP = _limitHP;
        }

        private SubAI.AbsSubAI mSubAI;

        private IRole mTarget;

        private int mState;

        /// <summary>
        /// Skill chained after the current one, taken from its config nextSkill; it is consumed and
        /// cleared when the next choice is made.
        /// </summary>
        private int mNextSkill;

        /// <summary>
        /// Direction the current skill was started with; a chained skill reuses it instead of
        /// re-aiming.
        /// </summary>
        private Vector2 mPreDirect;

        private int mLimitHP;

        public bool hasPlayStart = false;
        public bool hasPlayDead = false;
        public override void OnLogicFrame(int _deltaTime)
        {
            this.mData.moveAfterDie = true;
            // Facing in degrees turned into a unit vector, e.g. face 90 gives (0,1). It is used as
            // the direction when no target overrides it.
            float f = this.mData.logicMoveData.face / 180 * Mathf.PI;
            Vector2 direct = new Vector2(Mathf.Cos(f), Mathf.Sin(f));

            if (mData.HP <= 0)
            {
                //死亡

                if (this.hasPlayDead == false)
                {
                    // 播放死亡动作
                    this.hasPlayDead = true;
                    // The die skill is set up on the first dead frame but only starts ticking on
                    // the next one.
                    int skill = GetSkillByType(this.mState, BossSkillType.TypeDie);
                    if (skill > 0)
                    {
                        GetNextSkill(skill, direct);
                    }
                    else
                    {
                        mSubAI = null;
                    }
                    if (mSubAI != null)
                    {
                        mSubAI.SetData(this.mData);
                    }
                }
                else
                {

                    //  死亡动作检测状态变化                
                    if (mSubAI == null || mSubAI.AIEnd == true)
                    {
                        // With no die skill, the enemy is flagged for destruction on the second
                        // dead frame; otherwise it is flagged once the die skill reports AIEnd.
                        mData.needDestroy = true;
                    }
                    else if (mSubAI != null)
                    {
                        mSubAI.OnLogicFrame(_deltaTime);
                    }
                }
            }
            else
            {
                // 不死
                if ((mSubAI == null) || mSubAI.AIEnd == true)
                {
                    // The HP exit is checked only between actions, so a running skill always
                    // finishes first. Setting AIEnd hands control back to the owning AI.
                    if (this.mLimitHP > 0 && mData.HP < this.mLimitHP)
                    {
                        this.AIEnd = true;
                        return;
                    }
                    else
                    {
                        int _nextSkill = 0;
                        if (this.hasPlayStart == false)
                        {
                            // 播放开场动画
                            this.hasPlayStart = true;
                            // Opening skill of the stage. If the stage has none this yields 0, and
                            // the boss walks along its current facing instead.
                            _nextSkill = GetSkillByType(this.mState, BossSkillType.TypeStart);
                        }
                        else
                        {
                            CheckTarget();
                            if (mTarget == null)
                            {
                                // -1 means no target: the boss stands still for one pause, then
                                // looks again.
                                _nextSkill = -1;
                                mNextSkill = 0;
                            }
                            else
                            {
                                // Direction and distance to the target, in the world units that
                                // RandomOneBossSkill expects.
                                direct = (Vector2)(mTarget.position - mData.logicMoveData.position);
                                float d = direct.magnitude;
                                _nextSkill = this.mNextSkill;
                                mNextSkill = 0;
                                if (_nextSkill <= 0)
                                {
                                    _nextSkill = RandomOneBossSkill(d, mState); // 随机普通
                                }
                                else
                                {
                                    // A chained skill keeps the direction of the skill that queued
                                    // it.
                                    direct = mPreDirect;
                                }
                            }
                        }
                        if (_nextSkill == -1)
                        {
                            mData.speed = 0;
                            mData.SetDirect(direct);
                            // Stand still: speed 0, face the current direction, pause 1000.
                            this.mSubAI = new SubAI.SubAIPause { pauseTime = 1000 };
                            mData.curAnimation = null;
                        }
                        else if (_nextSkill == 0)
                        {
                            // 0 means no usable skill at this distance. The boss walks toward the
                            // target at cfg.speed/1000 (e.g. cfg speed 2500 gives 2.5) for a 500
                            // pause, then chooses again.
                            mData.speed = mData.cfg.speed / 1000f;
                            mData.SetDirect(direct);
                            this.mSubAI = new SubAI.SubAIPause { pauseTime = 500 };
                            mData.curAnimation = null;
                        }
                        else
                        {
                            GetNextSkill(_nextSkill, direct);
                        }
                        if (mSubAI != null)
                        {
                            mSubAI.SetData(this.mData);
                        }
                    }
                }
                else
                {
                    // 进入传递帧函数
                    mSubAI.OnLogicFrame(_deltaTime);
                }
            }
        }

        /// <summary>
        /// Starts skill _skill toward _direct and records its configured follow-up skill. If the
        /// skill row is missing, an error is logged and mSubAI and mNextSkill keep their previous
        /// values.
        /// </summary>
        public void GetNextSkill(int _skill, Vector2 _direct)
        {
            BossSkillConfig skillConfig = Singleton<ConfigManager>.instance.GetConfigByKey<BossSkillConfig>(ConfigIndex.BossSkill, _skill);

            if (skillConfig != null)
            {
                this.mNextSkill = skillConfig.nextSkill;
                this.mPreDirect = _direct;
                this.mSubAI = new SubAI.SubAIUseSkill(_skill, this.mPreDirect);
                SequenceConfig ac = Singleton<ConfigManager>.instance.GetConfigByKey<SequenceConfig>(ConfigIndex.Sequence, skillConfig.action);
                if (ac != null)
                {
                    // Frame rate spreads the sequence over the skill time: frames 10 to 19 over
                    // time 500 give 10 / 0.5 = 20 frames per second.
                    float fp = (ac.action[1] - ac.action[0] + 1) / ((float)(skillConfig.time) / 1000f);
                    mData.curAnimation = new SpriteAnimationGroup() { cfg = ac, cycle = false, framesPerSecond = fp };
                }
                else
                {
                    Debug.LogError("Boss技能动作不存在：技能ID: " + skillConfig.id);
                    mData.curAnimation = null;
                }
            }
            else
            {
                Debug.LogError("BossSkillConfig " + _skill + " 不存在！！");
            }
        }

        private void ChangeAnimation()
        {
        }


        /// <summary>
        /// Scores each targetable player as (200 + damage it has dealt this boss, from damageDic) /
        /// (distance + 2) and keeps the highest. For example, a player 3 away with no damage scores
        /// 200/5 = 40, while one 8 away with 300 damage scores 500/10 = 50 and wins. The +2 keeps
        /// the divisor at 2 or more. With no candidate, the previous mTarget is kept.
        /// </summary>
        private void CheckTarget()
        {
            List<IRole> plist = Singleton<PlayerManager>.instance.GetPlayerList();
            float dis2 = 0;
            IRole tar = null;
            int score = 0;
            foreach (IRole p in plist)
            {
                if (p.canBeTarget == false)
                {
                    continue;
                }
                float d = (mData.logicMoveData.position - p.position).magnitude + 2.0f;
                score = 200;
                if (this.mData.damageDic.ContainsKey(p.id))
                {
                    score += this.mData.damageDic[p.id];
                }
                if (tar == null || score / d > dis2)
                {
                    tar = p;
                    dis2 = score / d;
                }
            }
            if (tar != null)
            {
                mTarget = tar;
            }
        }
    }

    /// <summary>
    /// Values matched against BossSkillConfig.type; only TypeStart and TypeDie are looked up in
    /// this file.
    /// </summary>
    public class BossSkillType
    {
        public const int TypeCrash = 1;
        public const int TypeThrow = 2;
        public const int TypeAttack = 3;
        public const int TypeStop = 4;
        public const int TypeWalk = 5;
        public const int TypeStart = 6;
        public const int TypeDie = 7;

    }

}
