/*
 * Models one enemy in a fight by wrapping an EnemyData record that it shares with the move,
 * map-grid, block and drop managers. The constructor registers the move data, takes a pooled
 * avatar and shadow, picks an AI from aiType, and may queue a child-spawning action.
 * SetOrigionState must run after construction to place the enemy and, for blocking enemies,
 * register its block. Each logic frame reports the grid position and destroys the enemy once
 * needDestroy is set. Each nature frame copies display data into the avatar, shadow and HP bar.
 * Die handles drops and statistics, and Destroy releases every registration once.
 */
using System;
using System.Collections.Generic;
using Assets.Lib.Fight.Effect;
using Assets.Lib.Fight.Manager;
using Assets.Lib.Fight.Manager.Event;
using Assets.Scripts.Data;
using Assets.Scripts.Scene;
using Assets.Scripts.UI.Game;
using lib.config;
using lib.Data;
using lib.exportConfig;
using lib.Manager;
using lib.singleton;
using lib.utils;
using UnityEngine;
using Lib.Fight.action;
using Lib.Define;

namespace Lib.Role
{
    /// <summary>
    /// An enemy role whose logic and display state both live in mEnemyData, which is the same
    /// object as the base class data field.
    /// </summary>
    public class Enemy : AbsRole
    {
        /// <summary>
        /// Always non-null after construction; either the caller's data or a fresh EnemyData.
        /// </summary>
        EnemyData mEnemyData;
        /// <summary>
        /// Set by the first Destroy call so that later calls return early and resources are not
        /// recycled twice.
        /// </summary>
        bool mDestroyed = false;
        float mLastFace = 0;

        /// <summary>
        /// Pooled shadow drawn under the enemy; it is returned to the pool and cleared in Destroy.
        /// </summary>
        TeamHalo mShadow;

        /// <summary>
        /// The HP bar parts are created the first nature frame that showHP is true, and they stay
        /// null until then.
        /// </summary>
        PlayerItemDown _mPlayerItemDown;
        PlayerItemUp _mPlayerItemUp;

        // 敌人类型
        EnemyType mType = EnemyType.NoSet;

        /// <summary>
        /// True while an override animation from curAnimation is playing, so the default view is
        /// rebuilt only once after it ends.
        /// </summary>
        bool mPlayAnimation;

        // 掉落武器类型
        public int dropWeaponType { get; set; }

        public Enemy(EnemyData _data = null)
        {
            curType = RoleType.Enemy;

            if (_data != null)
            {
                mEnemyData = _data;
            }
            else
            {
                mEnemyData = new EnemyData();
            }
            data = mEnemyData;

            // Walk movement is range-limited for enemies before the data is handed to the move
            // manager.
            mEnemyData.logicMoveData.walkAction.hasRange = true;
            // From here on MoveManager drives logicMoveData and displayMoveData; Destroy removes
            // the same pair.
            MoveManager.instance.AddMoveData(mEnemyData.logicMoveData, mEnemyData.displayMoveData);

            m_avatar = SequencePool.GetSequence();
            m_avatar.name = "Enemy" + data.id;
            mShadow = ObjectPool.GetObject<TeamHalo>();
            mShadow.SetColor(Color.black);
            if (mEnemyData.cfg != null)
            {
                 // The view scale comes from the configured image size, e.g. imgSize 1000 gives
                 // 1000 / 1000 * 2.5 = 2.5, and the shadow size is 2.0.
                 m_avatar.SetView(ViewDefine.GetDefineByName(mEnemyData.cfg.monsterView), mEnemyData.cfg.imgSize / 1000f * 2.5f, mEnemyData.speed, mEnemyData.cfg.color);
                mShadow.SetSize(mEnemyData.cfg.imgSize / 1000f * 2f);
            }
            else
            {
                // Without a config the view uses fixed values and the shadow size is 4.
                m_avatar.SetView(1, 5, mEnemyData.speed);
                mShadow.SetSize(4);
            }

            // aiType picks one AI action; values outside 0 to 10 add no AI.
            switch (mEnemyData.aiType)
            {
                case 0://静止
                    AddAI(new EnemyAIStop());
                    break;
                case 1://普通
                    AddAI(new EnemyAINormal());
                    break;
                case 2:
                case 3:
                case 4://跟随
                    // leader must be set for these types. position here is the logic position the
                    // data held before SetOrigionState, so the offset is measured from that
                    // starting position.
                    AddAI(new EnemyAIFormation() { leader = mEnemyData.leader, leaderOffset = position - mEnemyData.leader.position });
                    break;
                case 5: AddAI(new EnemyAIBossSleep()); break;// 休眠状态
                case 6: AddAI(new EnemyAISendCrown()); break;// 送皇冠状态
                case 7: AddAI(new EnemyAIBossCrown()); break;// 送皇冠状态boss
                case 8: AddAI(new EnemyAIBossNormal()); break;// 普通boss
                case 9: AddAI(new EnemyAIBattery()); break;// 炮台类型的敌人
                case 10: AddAI(new EnemyAIMine()); break;// 地雷类型的敌人
                default:break;
            }

            // When child data is present, a spawning action bound to this enemy's data is queued
            // next to the AI.
            if (mEnemyData.createChildData != null)
            {
                ActionCreateChild actionChild = new ActionCreateChild(mEnemyData.createChildData);
                actionChild.SetData(mEnemyData);
                AddAction(actionChild);
            }
        }

        public Transform GetTransfrom()
        {
            return m_avatar.transform;
        }

        /// <summary>
        /// 设置boss的主人
        /// </summary>
        /// <param name="_role"></param>
        public void SetOwner(IRole _role)
        {
            mEnemyData.SetOwner(_role);
        }

        /// <summary>
        /// Computed on first read and cached in mType, so later config changes do not change it. AI
        /// types 6, 7 and 8 map straight to boss kinds, and any other type is classed by its first
        /// drop entry.
        /// </summary>
        public EnemyType type
        {
            get
            {
                if (mType == EnemyType.NoSet)
                {
                    if (mEnemyData.aiType == 6) //送皇冠类型的怪物
                    {
                        mType = EnemyType.BossFollow;
                    }
                    else if (mEnemyData.aiType == 7) //boss类型的怪物
                    {
                        mType = EnemyType.BossCrown;
                    }
                    else if (mEnemyData.aiType == 8) //boss怪物
                    {
                        mType = EnemyType.BossNormal;
                    }
                    else// 如果掉落的类型为大A或者大D，则说明该怪物为精英怪，大A代表武器，大D代表升级包
                    {
                        // Only the first entry of cfg.Drop decides the class, and it is used as a
                        // key into config table 9; an empty Drop list counts as a normal enemy, and
                        // cfg is read without a null check even though the constructor allows a null cfg.
                        List<int> dropIds = mEnemyData.cfg.Drop;
                        if (dropIds.Count == 0)
                        {
                            mType = EnemyType.NormalEnemy;
                            return mType;
                        }
                        int id = dropIds[0];

                        // 让精英怪的类型判断根据奖励类型来判断，这样无论掉落道具是多少，都可以掉落指定的怪物
                        BuffConfig config = ConfigManager.instance.GetConfigByKey<BuffConfig>(ConfigIndex.Buff, id);

                        // A missing buff config or an unknown config.type falls back to a normal
                        // enemy.
                        if (config != null)
                        {
                            if (config.type == 1)
                            {
                                // dropWeaponType is filled only here, so it stays at its default
                                // until type has been read for a weapon-bag enemy.
                                dropWeaponType = config.param;
                                mType = EnemyType.WeaponBag;
                            }
                            else if (config.type == 2)
                            {
                                mType = EnemyType.SecureBag;
                            }
                            else if (config.type == 3)
                            {
                                mType = EnemyType.UpgradeBag;
                            }
                            else if (config.type == 4)
                            {
                                mType = EnemyType.BossFollow;
                            }
                            else
                            {
                                mType = EnemyType.NormalEnemy;
                            }
                        }
                        else
                        {
                            mType = EnemyType.NormalEnemy;
                        }
                    }
                }
                return mType;
            }
        }

        /// <summary>
        /// Binds the AI to this enemy's data before queuing it, so the AI acts on the shared data
        /// from its first run.
        /// </summary>
        public void AddAI(AbsEnemyAI _AI)
        {
            _AI.SetData(mEnemyData);
            AddAction(_AI);
        }

        /// <summary>设置敌人的原始状态</summary>
        public void SetOrigionState(Vector3 _pos, Vector3 _direct)
        {
            // Logic data, display data and avatar are all set to the same point, so the first
            // display frame starts with no offset from the logic position.
            mEnemyData.logicMoveData.position = _pos;
            mEnemyData.displayMoveData.position = _pos;
            m_avatar.SetPosition(_pos);
            mEnemyData.SetDirect(_direct);
            // Copies faceTo into face for both logic and display data, so the current heading
            // already equals the direction SetDirect just set.
            mEnemyData.logicMoveData.face = mEnemyData.logicMoveData.faceTo;
            mEnemyData.displayMoveData.face = mEnemyData.displayMoveData.faceTo;
            // 如果该怪物是障碍物，则加入到障碍物系统
            if (mEnemyData.cfg.hasBlock == 1)
            {
                // The block is a square taken from range, e.g. range 500 gives 0.5 by 0.5, rotated
                // by the logic face; it is keyed by id, which is how Destroy removes it.
                MapDataMgr.instance.AddBlock(mEnemyData.id, _pos.x, _pos.y, mEnemyData.cfg.range / 1000.0f, mEnemyData.cfg.range / 1000.0f, mEnemyData.logicMoveData.face, BlockType.BulletCanPass);
            }
        }      

        /// <summary>
        /// The grid is updated before the destroy check, so a destroyed enemy is first moved in the
        /// grid and then removed by EnemyDestroy.
        /// </summary>
        public override void OnLogicFrame(int _deltaTime)
        {
            MapGridMgr.instance.EnemyChangePosition(this);
            // 需要销毁的类型
            if (mEnemyData.needDestroy)
            {
                Destroy();
            }
        }

        public override void OnDisplayFrame(int _deltaTime)
        {
        }

        public override void OnNatureFrame(int _deltaTime)
        {
            if (mEnemyData.Visible)
            {
                // Scale 1 undoes the scale 0 used while the enemy is hidden, since hiding only
                // scales to zero and never removes the avatar.
                m_avatar.SetScale(1);
                mShadow.SetScale(1);
                // 设置人物的动画
                if(mEnemyData.curAnimation != null)
                {
                    mPlayAnimation = true;
                    m_avatar.PlayAnimation(mEnemyData.curAnimation);
                }
                else if (mPlayAnimation)
                {
                    mPlayAnimation = false;
                    // Once curAnimation is cleared, the configured view is rebuilt with the same
                    // scale formula the constructor uses.
                    int currentAnimationId = ViewDefine.GetDefineByName(mEnemyData.cfg.monsterView);
                    Debug.Log("设置怪物的形象：" + currentAnimationId);
                    m_avatar.SetView(currentAnimationId, mEnemyData.cfg.imgSize / 1000f * 2.5f, mEnemyData.speed, mEnemyData.cfg.color);
                }
              
                m_avatar.OnNatureFrame(_deltaTime);
                m_avatar.SetPosition(mEnemyData.displayMoveData.position);
                mShadow.SetLocationPosition(mEnemyData.displayMoveData.position);
                // The display face becomes a rotation about z, so the sprite turns in the 2D
                // plane.
                mLastFace = mEnemyData.displayMoveData.face;
                m_avatar.SetEulerAngles(new Vector3(0, 0, mLastFace));

                //显示敌人的HP框
                if (mEnemyData.showHP)
                {
                    if (_mPlayerItemDown == null)
                    {
                        _mPlayerItemDown = new PlayerItemDown();
                        _mPlayerItemDown.SetColor(Color.red);
                        _mPlayerItemDown.Display();
                    }
                    if (_mPlayerItemUp == null)
                    {
                        _mPlayerItemUp = new PlayerItemUp();
                        _mPlayerItemUp.Display();
                    }

                    _mPlayerItemDown.Show();
                    _mPlayerItemUp.Show();
                    // Both HP bar parts scale with the enemy range, e.g. range 2 gives 3.
                    _mPlayerItemDown.SetScale(mEnemyData.range * 1.5f);
                    _mPlayerItemUp.SetScale(mEnemyData.range * 1.5f);
                    _mPlayerItemUp.SetName(mEnemyData.cfg.name);

                    _mPlayerItemDown.SetPosition(mEnemyData.displayMoveData.position);
                    _mPlayerItemUp.SetPosition(mEnemyData.displayMoveData.position);
                    _mPlayerItemDown.SetTotalHP(mEnemyData.MaxHP);
                    // Total and current HP are pushed every frame, so the bar follows damage
                    // without any separate event.
                    _mPlayerItemDown.SetHP(Hp);

                    if (mEnemyData.hasShield)
                    {
                        _mPlayerItemUp.SetShieldVisible(true);
                    }
                    else
                    {
                        _mPlayerItemUp.SetShieldVisible(false);
                    }

                    if(mEnemyData.showCrown)
                    {
                        _mPlayerItemUp.SetBossImage(true);
                    }
                    else
                    {
                        _mPlayerItemUp.SetBossImage(false);
                    }
                }
                else
                {
                    // When showHP turns false the bar is hidden and kept for reuse rather than
                    // destroyed.
                    if (_mPlayerItemDown != null)
                    {
                        _mPlayerItemDown.Hide();
                    }
                    if (_mPlayerItemUp != null)
                    {
                        _mPlayerItemUp.Hide();
                    }
                }
            }
            else
            {
                m_avatar.SetScale(0);
                mShadow.SetScale(0);
            }
           
        }

        /// <summary>
        /// The id lives in the shared data, so setting it also changes the key used for the block
        /// entry.
        /// </summary>
        public override int id
        {
            get { return mEnemyData.id; }
            protected set { mEnemyData.id = value; }
        }

        /// <summary>
        /// Returns the logic position, not the smoothed display position, so drops and distance
        /// checks use simulation coordinates.
        /// </summary>
        public override Vector3 position
        {
            get { return mEnemyData.logicMoveData.position; }
        }

        /// <summary>死亡</summary>
        public override void Die()
        {
            // 掉落道具
            if (GlobalDefine.CheckInRange(position))
            {
                // DropRate is a percentage, e.g. 25 becomes a 0.25 chance, and the item appears
                // where the enemy died.
                DropItem dropItem = DropItemManager.instance.RandomOneDropItem(mEnemyData.cfg.DropRate / 100f, mEnemyData.cfg.Drop);
                if (dropItem != null)
                {
                    dropItem.SetPosition(position, position);
                }
                DropItemManager.instance.AddDropItem(dropItem);
            }
            else
            {
                Debug.LogError("掉落物品在场景外");
            }

            // An aiType 6 enemy only reports the failure; it skips kill statistics, material drops
            // and the Destroy call in the other branch.
            if (mEnemyData.aiType == 6)
            {
                //送皇冠状态说明送皇冠失败
                CrownBossEventManager.instance.SendFail();
            }
            else
            {
                //统计杀怪数
                StatisticManager.instance.AddKillMonsterCount(lastKillId, mEnemyData.cfg.id);

                // Enemies flagged moveAfterDie are not destroyed here, so something else must
                // later set needDestroy or call Destroy.
                if (!mEnemyData.moveAfterDie)
                {
                    Destroy();
                }

                // 掉落素材
                List<DropItem> dropList = DropItemManager.instance.RandomDropItemMaterial(mEnemyData.cfg.RewardArr, mEnemyData.cfg.RewardDrop);
                if (dropList != null)
                {
                    // Each material drop gets its own random direction; the loop order does not
                    // change the result.
                    for (int i = dropList.Count - 1; i >= 0; i--)
                    {
                        int angle = RandomUtils.Range(0, 360);
                        // The angle in degrees is turned into a unit vector, e.g. 90 gives (0, 1,
                        // 0), and the target lies 2 units away in that direction.
                        Vector3 dir = new Vector3(Mathf.Cos(Mathf.PI * angle / 180), Mathf.Sin(Mathf.PI * angle / 180), 0);
                        Vector3 targetPosition = position + dir * 2;
                        // A circle cast of radius 0.1 from the death point stops the drop at the
                        // first block it hits, so items do not land inside walls.
                        BlockData blockData = MapDataMgr.instance.CheckBlockWithCircle(position, targetPosition, 0.1f);
                        if (blockData.isBlock)
                        {
                            dropList[i].SetPosition(position, blockData.hitPos);
                        }
                        else
                        {
                            dropList[i].SetPosition(position, targetPosition);
                        }
                        DropItemManager.instance.AddDropItem(dropList[i]);
                    }
                }
            }
        }

        /// <summary>销毁</summary>
        public override void Destroy()
        {
            if (mDestroyed)
            {
                Debug.LogError("Enemy Already Destroyed！！");
                return;
            }
            // The base cleanup runs first and the flag is set straight after, before any pooled
            // object is returned.
            base.Destroy();
            mDestroyed = true;
            
            EffectManager.instance.AddDieEffect(m_avatar.position);
            // The avatar goes back to the sequence pool, so this enemy must not use it after
            // Destroy.
            SequencePool.RecycleSequence((AbsSequenceView)m_avatar);

            // 清除阴影
            if (mShadow != null)
            {
                ObjectPool.Recycle<TeamHalo>(mShadow);
                mShadow = null;
            }

            // Unregistering from the enemy, move and grid managers ends all per-frame updates that
            // the managers drive for this enemy.
            EnemyManager.instance.RemoveEnemy(this);
            MoveManager.instance.RemoveMoveData(mEnemyData.logicMoveData, mEnemyData.displayMoveData);
            MapGridMgr.instance.EnemyDestroy(this);

            // 如果该怪物是障碍物，则从障碍物系统删除
            if (mEnemyData.cfg.hasBlock == 1)
            {
                MapDataMgr.instance.RemoveBlock(mEnemyData.id);
            }

            // 销毁HUD
            if (_mPlayerItemDown != null)
            {
                // The HP bar parts are destroyed and set to null, since they are not pooled.
                _mPlayerItemDown.Destroy();
                _mPlayerItemDown = null;
            }
            if (_mPlayerItemUp != null)
            {
                _mPlayerItemUp.Destroy();
                _mPlayerItemUp = null;
            }
        }
    }
}
