/*
 * Drives a computer-controlled player. On each logic frame it revives the bot once it has been
 * dead long enough, clears canShoot during part of a difficulty-based cycle, and runs one active
 * sub-behaviour. When there is no sub-behaviour, it has ended, or two searches have failed since
 * the last re-plan, it re-plans: it scores map areas first, then visible targets and drops, and
 * falls back to PlayerAIToOrigionPosition. Between re-plans it checks every mCheckTargetTime for a
 * target scoring over 300. Every candidate is ranked through GetItemWeight.
 */
using Lib.Fight;
using System.Collections.Generic;
using lib.exportConfig;
using UnityEngine;
using Lib.Fight.action;
using Lib.Define;
using Assets.Lib.Fight.Data;
using Assets.Lib.Fight.Effect;
using Lib.Role;
using lib.singleton;
using lib.Manager;
using lib.utils;
using Assets.Scripts.Scene;

namespace Assets.Lib.Fight.Action.PlayerAI
{
    public class PlayerAI : Assets.Lib.Fight.Action.PlayerAI.SubAI.AbsPlayerAI
    {
        /// <summary>
        /// These are action-type codes for GetItemWeight. CROWN also serves as the 10-step scale
        /// for the HP bucket there.
        /// </summary>
        public const int SECURE_BAG = 1;
        public const int SECURE_ITEM = 2;
        public const int CHANGE_WEAPON = 4;
        public const int ATTACK_PLAYER = 5;
        public const int ATTACK_BOSS = 6;
        public const int ATTACK_PLAYER_BOSS = 7;
        public const int ATTACK_ITEM = 8;
        public const int ATTACK_MONSTER = 9;
        public const int CROWN = 10;
        public const int MATERIAL = 12;

        /// <summary>
        /// Counts SearchAction calls that returned null since the last re-plan. OnLogicFrame forces
        /// a fresh plan once the count reaches 2.
        /// </summary>
        public int mNeedRecheck;

        /// <summary>
        /// Turns an action type and a distance into a score that falls off as 1/(distance+2). The
        /// +2 keeps a distance of 0 from dividing by zero. Player, enemy and drop scores are
        /// compared directly, so the numerators set priority: at distance 8, a crown drop scores
        /// 100000/10 = 10000 while a monster scores 500.
        /// </summary>
        public float GetItemWeight(int _type, float _distance, int _param = 0)
        {
            _distance += 2;

            // This is an integer bucket: HP 35 of MaxHP 100 gives 350/100 = 3.
            int playerHp = CROWN * mData.HP / mData.MaxHP;//每10%血量为一个单位
            bool hasCrown = Singleton<Assets.Lib.Fight.Manager.Event.CrownBossEventManager>.instance.started;

            float weight = 0;
            switch (_type)
            {
                // Secure bag and secure item weights rise as HP falls. Bucket 3 gives (11-3)^2*200
                // = 12800 before dividing by distance, while full HP gives only 200.
                case SECURE_BAG:
                    return ((11 - playerHp) * (11 - playerHp) * 200) / _distance;
                case SECURE_ITEM:
                    return ((11 - playerHp) * (11 - playerHp) * 200) / _distance;
                case CHANGE_WEAPON:
                    return 1000 / _distance;
                // Player weight has a floor of 100, which takes over once 5000/(distance+2) drops
                // below it, from distance 48 onward.
                case ATTACK_PLAYER:
                    weight = 5000 / _distance;
                    if (weight < 100) weight = 100;
                    return weight;
                case ATTACK_ITEM:
                    return 5000 / _distance;
                case ATTACK_MONSTER:
                    return 5000 / _distance;
                case CROWN:
                    return 100000 / _distance;
                case MATERIAL:
                    return 800 / _distance;
            }
            // Types with no case above score a flat 1, whatever the distance.
            return 1;
        }

        public PlayerAI()
        {

        }

        /// <summary>
        /// Search radius for SearchArea. It starts at 20, grows by 10 after a weak best area and by
        /// 20 when no area scores above 0, and returns to 20 once an area reaches the hint score.
        /// </summary>
        public int mCheckRange = 20;
        /// <summary>
        /// 每1.5秒检查一次是否有比当前动作价值更大的目标
        /// </summary>
        private int mCheckTargetTime = 1500;
        /// <summary>
        /// Countdown through a 6000 cycle; the shootDelay check at the end of OnLogicFrame uses it
        /// to clear canShoot early in each cycle.
        /// </summary>
        private int mShootTime = 6000;

        public override void OnLogicFrame(int _deltaTime)
        {
            base.OnLogicFrame(_deltaTime);

            // Revival happens once the bot is dead and its countdown has passed 2000. It picks a
            // random weapon from the selectable list and respawns at a random position; the frame
            // then carries on with normal planning.
            if(mData.deadCountDown > 2000 && mData.HP <= 0)
            {
                Player player = Singleton<PlayerManager>.instance.GetPlayer(mData.id);
                List<int> selectWeaponList =  GlobalDefine.selectWeaponList;
                mData.curWeapon = selectWeaponList[RandomUtils.Range(0, selectWeaponList.Count)];
                player.RandomPositionAndRelive();
            }
            // A stopped bot neither re-plans nor runs its sub-behaviour, and the shoot countdown
            // does not advance.
            if (mData.stop) return;

            mShootTime -= _deltaTime;
            if (mShootTime <= 0)
            {
                mShootTime = 6000;
            }

            // Area search runs first, so a positive-scoring cell at path distance 5 or more wins
            // over a visible target here. The mid-interval check below is what can later switch to
            // such a target. mSubAI is always non-null after this block.
            if (mSubAI == null || mSubAI.AIEnd || mNeedRecheck >= 2)
            {
                // The counter is zeroed before searching, so a failing SearchAction in this same
                // pass counts toward the next forced re-plan.
                mNeedRecheck = 0;

                Assets.Lib.Fight.Action.PlayerAI.SubAI.AbsPlayerAI ai = SearchArea();
                if (ai != null)
                {
                    mSubAI = ai;
                    ai.SetData(mData);
                }
                else
                {
                    ai = SearchAction(false);
                    if(ai != null)
                    {
                        mSubAI = ai;
                        mSubAI.SetData(mData);
                    }
                    else
                    {
                        mSubAI = new Assets.Lib.Fight.Action.PlayerAI.SubAI.PlayerAIToOrigionPosition();
                        mSubAI.SetData(mData);
                    }
                }

                mAITime = 0;
            }
            else
            {
                // 执行中间检查
                mAITime += _deltaTime;
                // With the limit set, only a target scoring over 300 replaces the running
                // sub-behaviour. Each miss raises mNeedRecheck, so two misses force a full re-plan
                // on a later frame.
                if (mAITime > mCheckTargetTime)
                {
                    mAITime = 0;

                    Assets.Lib.Fight.Action.PlayerAI.SubAI.AbsPlayerAI ai = SearchAction(true);
                    if (ai != null)
                    {
                        mSubAI = ai;
                        mSubAI.SetData(mData);
                    }
                }
            }

            if (mSubAI != null)
            {
                mSubAI.OnLogicFrame(_deltaTime);
            }


            // While the countdown is above shootDelay, this code clears canShoot. With AIDifficult
            // 2, shootDelay is 5000, so shooting is blocked for the first 1000 of each 6000 cycle.
            // At AIDifficult 6 the delay reaches 6000 and the window disappears.
            int shootDelay = mData.AIDifficult * 250 + 4500;
            if (mShootTime > shootDelay && mData.canShoot)
            {
                mData.canShoot = false;
            }
        }

        private int mAITime;

        private Assets.Lib.Fight.Action.PlayerAI.SubAI.AbsPlayerAI mSubAI;

        /// <summary>
        /// Scores every searchable grid cell within the radius and returns a move to the best one,
        /// or null when none scores above 0. Each cell's contents are scored as if they were at
        /// distance 5, so GetItemWeight divides by 7. One normal enemy adds 5000/7 ≈ 714.
        /// </summary>
        public Assets.Lib.Fight.Action.PlayerAI.SubAI.AbsPlayerAI SearchArea()
        {
            float checkRange = mCheckRange;
            float hintScore = 1000;
            // During the crown event the radius widens by 20, and the best cell must reach 10000
            // instead of 1000 for mCheckRange to reset. A crown drop alone gives 100000/7 ≈ 14286.
            if (Singleton<Assets.Lib.Fight.Manager.Event.CrownBossEventManager>.instance.started)
            {
                checkRange += 20;
                hintScore = 10000;
            }

            Dictionary<int, Assets.Scripts.Scene.MapPath> mapGridList = Singleton<Assets.Scripts.Scene.MapGridMgr>.instance.GetSearchList(mData.logicMoveData.position, checkRange);
            // Null means there are no searchable cells, and mCheckRange is left unchanged.
            if (mapGridList == null) return null;


            // Debug drawing is one-shot: the flag is read and cleared, so only this search is
            // drawn until the flag is set again.
            bool showMap = Singleton<Assets.Scripts.Scene.MapGridMgr>.instance.showSearchArea;
            Singleton<Assets.Scripts.Scene.MapGridMgr>.instance.showSearchArea = false;
            if (showMap) Singleton<myDebug.MapHintManager>.instance.Clear();

            float localMaxWeight = 0;
            Assets.Scripts.Scene.MapPath maxWeightGrid = null;
            foreach (KeyValuePair<int, Assets.Scripts.Scene.MapPath> item in mapGridList)
            {
                float weight = 0;
                Assets.Scripts.Scene.MapPath path = item.Value;
                // Cells whose path distance is under 5 are skipped and can never be chosen.
                if (path.distance < 5f) continue;

                for (int i = 0; i < path.grid.enemyList.Count; i++)
                {
                    if (path.grid.enemyList[i].canBeTarget)
                    {
                        weight += CheckEnemyType(path.grid.enemyList[i] as Enemy, 5);
                    }
                }

                // More than two players in a cell gives a flat -200, and their own scores are not
                // added. With two or fewer, each other player adds its score.
                if (path.grid.playerList.Count > 2)
                {
                    weight -= 200;
                }
                else
                {
                    for (int i = 0; i < path.grid.playerList.Count; i++)
                    {
                        if (path.grid.playerList[i].id != this.mData.id)
                        {
                            float playerScore = CheckPlayerType(path.grid.playerList[i] as Player, 5);
                            weight += playerScore;
                        }
                    }
                }

                for (int i = 0; i < path.grid.dropList.Count; i++)
                {
                    weight += CheckDropItem(path.grid.dropList[i], 5);
                }


                // The first cell is taken whatever its score; after that, only strictly higher
                // weights replace it, so ties keep the cell met first in dictionary order. The
                // check after the loop still rejects a best score of 0 or less.
                if (maxWeightGrid == null || weight > localMaxWeight)
                {
                    maxWeightGrid = path;
                    localMaxWeight = weight;
                }

                // Each cell is drawn as an arrow from its previous path cell, with the angle from
                // atan2 in degrees, or as a full circle when it has none. The label gives enemy,
                // player and drop counts and the weight.
                if (showMap)
                {
                    if (item.Value.prePath != null)
                    {
                        Singleton<myDebug.MapHintManager>.instance.AddSkillRange(new myDebug.SkillRange()
                        {
                            angle = 30,
                            position = item.Value.grid.position,
                            range = 4,
                            direct = Mathf.Atan2(item.Value.grid.position.y - item.Value.prePath.grid.position.y, item.Value.grid.position.x - item.Value.prePath.grid.position.x) / Mathf.PI * 180,
                            text = path.grid.enemyList.Count + "," + path.grid.playerList.Count + "," + path.grid.dropList.Count + "," + (int)weight
                        });
                    }
                    else
                    {
                        Singleton<myDebug.MapHintManager>.instance.AddSkillRange(new myDebug.SkillRange()
                        {
                            angle = 360,
                            position = item.Value.grid.position,
                            range = 4,
                            text = path.grid.enemyList.Count + "," + path.grid.playerList.Count + "," + path.grid.dropList.Count + "," + (int)weight
                        });
                    }
                }
            }

            if (maxWeightGrid != null && localMaxWeight > 0)
            {
                if (showMap)
                {
                    Singleton<myDebug.MapHintManager>.instance.AddSkillRange(new myDebug.SkillRange()
                    {
                        angle = 360,
                        position = maxWeightGrid.grid.position,
                        range = 4,
                        text = ((int)localMaxWeight).ToString()
                    });
                    Singleton<myDebug.MapHintManager>.instance.ShowSkill();
                }


                // A best score below the hint score widens the next search by 10; for example, 714
                // against 1000 moves the radius from 20 to 30.
                if (localMaxWeight < hintScore)
                {
                    mCheckRange += 10;
                }
                else
                {
                    mCheckRange = 20;
                }

                return new Assets.Lib.Fight.Action.PlayerAI.SubAI.PlayerAIChangeArea(maxWeightGrid);
            }
            else
            {
                if (showMap) Singleton<myDebug.MapHintManager>.instance.ShowSkill();
                // When no cell scores above 0, the next search widens by 20.
                mCheckRange += 20;
                return null;
            }
        }

        /// <summary>
        /// Picks the single highest-weight player, enemy or drop within 15 that has an unblocked
        /// line to the bot. maxWeight is shared across the three scans, so a later candidate must
        /// beat every earlier one. The line check runs only for a candidate that would become the
        /// new best, and a blocked one leaves maxWeight unchanged.
        /// </summary>
        public Assets.Lib.Fight.Action.PlayerAI.SubAI.AbsPlayerAI SearchAction(bool _setLimit)
        {
            float maxWeight = 0;
            IRole maxWeightTarget = null;
            DropItem maxWeightDropItem = null;

            List<IRole> playerList = Singleton<PlayerManager>.instance.GetPlayerList();
            for (int i = 0; i < playerList.Count; i++)
            {
                Player player = playerList[i] as Player;
                if (playerList[i].canBeTarget && playerList[i].id != mData.id)
                {
                    float distance = Vector3.Distance(mData.logicMoveData.position, playerList[i].position);
                    if (distance > 15f) continue;

                    float weight = CheckPlayerType(player, distance);
                    if(weight > maxWeight)
                    {
                        if (Singleton<MapDataMgr>.instance.CheckBlockWithLine(mData.logicMoveData.position, playerList[i].position, new List<int>() { 0 }) == false)
                        {
                            maxWeight = weight;
                            maxWeightTarget = playerList[i];
                        }
                    }
                }
            }

            IRole[] enemyArr = Singleton<EnemyManager>.instance.GetEnemyArr();
            for (int i = 0; i < enemyArr.Length; i++)
            {
                Enemy enemy = enemyArr[i] as Enemy;
                if (enemyArr[i].canBeTarget)
                {
                    float distance = Vector3.Distance(mData.logicMoveData.position, enemyArr[i].position);
                    if (distance > 15f) continue;

                    float weight = CheckEnemyType(enemy, distance);
                    if (weight > maxWeight)
                    {
                        if (Singleton<MapDataMgr>.instance.CheckBlockWithLine(mData.logicMoveData.position, enemyArr[i].position, new List<int>() { 0 }) == false)
                        {
                            maxWeight = weight;
                            maxWeightTarget = enemyArr[i];
                        }
                    }
                }
            }

            List<DropItem> itemList = Singleton<DropItemManager>.instance.GetDropItemList();
            for (int i = 0; i < itemList.Count; i++)
            {
                float distance = Vector3.Distance(mData.logicMoveData.position, itemList[i].position);
                if (Vector3.Distance(mData.logicMoveData.position, itemList[i].position) > 15f) continue;

                float weight = CheckDropItem(itemList[i], distance);
                if (weight > maxWeight)
                {
                    // Drops pass null to the block check, while roles pass the list {0}.
                    if (Singleton<MapDataMgr>.instance.CheckBlockWithLine(mData.logicMoveData.position, itemList[i].position, null) == false)
                    {
                        maxWeight = weight;
                        maxWeightDropItem = itemList[i];
                    }
                }
            }

            // With the limit, only a best score over 300 is accepted. A normal enemy at distance
            // 13 scores 5000/15 ≈ 333 and passes; at 15 it scores 5000/17 ≈ 294 and fails. Without
            // the limit, any best score above 0 is used.
            if (maxWeight > 300 || _setLimit == false)
            {
                // A non-null drop always wins here, because drops are scanned last against the
                // shared maxWeight and one is kept only if it beat every role.
                if (maxWeightDropItem != null)
                {
                    return new Assets.Lib.Fight.Action.PlayerAI.SubAI.PlayerAIGetDropItem(maxWeightDropItem);
                }
                else if (maxWeightTarget != null)
                {
                    if (maxWeightTarget is Player)
                    {
                        return new Assets.Lib.Fight.Action.PlayerAI.SubAI.PlayerAIAttackPlayer(maxWeightTarget);
                    }
                    else
                    {
                        Enemy enemy = maxWeightTarget as Enemy;
                        // Only BossCrown and BossNormal get the boss behaviour; every other enemy
                        // type, BossFollow included, uses PlayerAIAttackEnemy.
                        if (enemy.type == EnemyType.BossCrown || enemy.type == EnemyType.BossNormal)
                        {
                            return new Assets.Lib.Fight.Action.PlayerAI.SubAI.PlayerAIAttackBoss(maxWeightTarget);
                        }
                        else
                        {
                            return new Assets.Lib.Fight.Action.PlayerAI.SubAI.PlayerAIAttackEnemy(maxWeightTarget);
                        }
                    }
                }
            }
            // Every null return raises mNeedRecheck, including a search rejected by the limit.
            mNeedRecheck++;
            return null;
        }

        /// <summary>
        /// A player that cannot be targeted scores 0. A player with the Crown view type is scored
        /// as ATTACK_PLAYER_BOSS.
        /// </summary>
        private float CheckPlayerType(Player _player, float _distance)
        {
            if (_player.canBeTarget)
            {
                if (_player.GetData().viewType == PlayerViewType.Crown)
                {
                    return GetItemWeight(ATTACK_PLAYER_BOSS, _distance, 0);
                }
                else
                {
                    return GetItemWeight(ATTACK_PLAYER, _distance, 0);
                }
            }
            else
            {
                return 0;
            }
        }

        private float CheckEnemyType(Enemy _enemy, float _distance)
        {
            switch (_enemy.type)
            {
                case EnemyType.BossNormal:
                case EnemyType.BossFollow:
                case EnemyType.BossCrown:
                    return GetItemWeight(ATTACK_BOSS, _distance, 0);
                case EnemyType.SecureBag:
                    return GetItemWeight(SECURE_BAG, _distance, 0);
                case EnemyType.WeaponBag:
                    return GetItemWeight(CHANGE_WEAPON, _distance, _enemy.dropWeaponType);
                case EnemyType.NormalEnemy:
                    return GetItemWeight(ATTACK_MONSTER, _distance, 0);
            }
            // Enemy types not listed above score a flat 1.
            return 1;
        }

        /// <summary>
        /// Any drop that is not a weapon, crown or secure bag counts as MATERIAL.
        /// </summary>
        private float CheckDropItem(DropItem _item, float _distance)
        {
            if (_item.data is global::Lib.Fight.Data.DropItemWeapon)
            {
                int param = _item.data.cfg.param;
                return GetItemWeight(CHANGE_WEAPON, _distance, param);
            }
            else if (_item.data is global::Lib.Fight.Data.DropItemCrown)
            {
                return GetItemWeight(CROWN, _distance, 0);
            }
            else if (_item.data is global::Lib.Fight.Data.DropItemSecureBag)
            {
                return GetItemWeight(SECURE_BAG, _distance, 0);
            }
            else
            {
                return GetItemWeight(MATERIAL, _distance, 0);
            }
        }
    }
}
