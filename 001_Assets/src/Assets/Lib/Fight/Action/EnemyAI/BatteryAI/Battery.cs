/*
 * Drives a stationary turret enemy. EnemyAIBattery is the per-frame entry point: it pins speed to
 * 0 and, while HP is above 0, keeps a BatteryAIAttack sub-AI installed, then switches to a
 * one-shot play action once HP reaches 0. BatteryAIAttack fires two weapons in a staggered
 * repeating cycle through EmitterAction. It also periodically picks the nearest visible living
 * player and turns both logic and display facing toward it. The attack state builds its helpers on
 * its first tick, so SetData must have been called before then.
 */
using System.Collections.Generic;
using UnityEngine;
using Lib.Fight.action;
using Lib.Role;
using lib.Manager;
using lib.singleton;
using Assets.Scripts.Scene;
using SubAI = Assets.Lib.Fight.Action.EnemyAI.SubAI;

namespace Assets.Lib.Fight.Action.EnemyAI.BatteryAI
{
    public class BatteryAIAttack : SubAI.AbsSubAI
    {
        /// <summary>
        /// Interval between target searches, in the same units as _deltaTime.
        /// </summary>
        private const int TotalTime = 800;
        /// <summary>
        /// Offsets inside each CycleTime window at which the left and right weapons fire once each;
        /// CycleTime is the window length.
        /// </summary>
        private static int ShootLeftTime = 50;
        private static int ShootRightTime = 200;
        private static int CycleTime = 300;
        /// <summary>
        /// Interval between re-aims at the current target.
        /// </summary>
        private const int ShootDeltaTime = 400;

        private EmitterAction mAction;

        // 远程
        private lib.Data.EmitterData mDataLeft;
        private lib.Data.EmitterData mDataRight;
        private int mTime;
        private bool mShootLeft;
        private bool mShootRight;

        /// <summary>
        /// These count down from TotalTime and ShootDeltaTime. Because they start at 0, the first
        /// frame with a positive delta searches and aims at once.
        /// </summary>
        private int mCheckTargetTime;
        private int mShootTime;
        private IRole mTarget;
        private SubAI.SubAIPlayAction mAiAction;

        public override void OnLogicFrame(int _deltaTime)
        {
            // Helpers are built on the first tick rather than in a constructor, because mAiAction
            // needs mData, which SetData supplies before the first tick.
            if (mAiAction == null)
            {
                mAiAction = new SubAI.SubAIPlayAction(201,
                                                     300,
                                                     true,
                                                     1000000);
                mAiAction.SetData(this.mData);
            }

            if (mAction == null)
            {
                mAction = new EmitterAction();
            }
            if (mDataLeft == null)
            {
                mDataLeft = new lib.Data.EmitterData();
                mDataLeft.SetWeapon(71);
            }
            if (mDataRight == null)
            {
                mDataRight = new lib.Data.EmitterData();
                mDataRight.SetWeapon(72);
            }

            // Worked cycle with deltas of 100: mTime 100 fires left (>50); 200 fires nothing; 300
            // fires right (>200); 400 wraps to 100, clears both flags and fires left again.
            mTime += _deltaTime;
            if (mTime > BatteryAIAttack.CycleTime)
            {
                mTime -= BatteryAIAttack.CycleTime;
                this.mShootLeft = false;
                this.mShootRight = false;
            }

            // Shots use the face as it stands before this frame's re-aim below, so a new aim takes
            // effect on the next shot.
            if (mTime > BatteryAIAttack.ShootLeftTime && this.mShootLeft == false)
            {
                this.mShootLeft = true;
                mAction.Fire(this.mDataLeft, this.mData.owner.id, this.mData.logicMoveData.face, this.mData.logicMoveData.position);
                // The muzzle effect is attached to the scene object looked up by this enemy's own
                // id.
                Enemy e = Singleton<EnemyManager>.instance.GetEnemy(mData.id);
                Singleton<EffectManager>.instance.AddFireEffect(e.GetTransfrom(), 0, this.mDataLeft.distanceOffset);
            }
            if (mTime > BatteryAIAttack.ShootRightTime && this.mShootRight == false)
            {
                this.mShootRight = true;
                mAction.Fire(this.mDataRight, this.mData.owner.id, this.mData.logicMoveData.face, this.mData.logicMoveData.position);
                Enemy e = Singleton<EnemyManager>.instance.GetEnemy(mData.id);
                Singleton<EffectManager>.instance.AddFireEffect(e.GetTransfrom(), 0, this.mDataRight.distanceOffset);
            }



            mAiAction.OnLogicFrame(_deltaTime);

            // Re-selects the target every TotalTime; mTarget becomes null when no player
            // qualifies.
            mCheckTargetTime -= _deltaTime;
            if (mCheckTargetTime < 0)
            {
                mCheckTargetTime = TotalTime;
                // 找到
                float mind = 30;
                IRole cur = null;
                List<IRole> pList = Singleton<PlayerManager>.instance.GetPlayerList();
                float d;
                foreach (IRole r in pList)
                {
                    d = Vector3.Distance(r.position, mData.logicMoveData.position);
                    // A candidate needs HP above 0, must not be the owner, and the block check
                    // along the straight line with the list {0} must report no obstacle. The first
                    // such player is taken whatever its distance; later ones replace it only when
                    // strictly nearer.
                    if (r.Hp > 0 && r.id != mData.owner.id && (cur == null || d < mind) && Singleton<MapDataMgr>.instance.CheckBlockWithLine((Vector2)mData.logicMoveData.position, (Vector2)r.position, new List<int>() { 0 }) == false)
                    {
                        cur = r;
                        mind = d;
                    }
                }
                mTarget = cur;
            }

            // 射击角度
            mShootTime -= _deltaTime;
            if (mShootTime < 0)
            {
                mShootTime = ShootDeltaTime;
                if (mTarget != null)
                {
                    Vector2 v = (Vector2)(mTarget.position - mData.logicMoveData.position);
                    // Atan2 gives radians, converted here to degrees: a target straight above (v =
                    // (0,1)) gives 90. Logic and display facings are both set, so the render turns
                    // at once.
                    mData.logicMoveData.faceTo = Mathf.Atan2(v.y, v.x) / Mathf.PI * 180;
                    mData.logicMoveData.face = Mathf.Atan2(v.y, v.x) / Mathf.PI * 180;
                    mData.displayMoveData.faceTo = mData.logicMoveData.faceTo;
                    mData.displayMoveData.face = mData.logicMoveData.faceTo;
                }
            }
        }
    }

    public class BatteryAIIDle : SubAI.AbsSubAI
    {
    }

}

namespace Lib.Fight.action
{
    /// <summary>
    /// Firing and aiming live in BatteryAIAttack; this class only switches between the attack state
    /// and the death action.
    /// </summary>
    public class EnemyAIBattery : AbsEnemyAI
    {
        private SubAI.AbsSubAI mAIState;

        /// <summary>
        /// Starts true, so a battery that is already dead when first ticked plays no death action;
        /// it turns false on any live frame.
        /// </summary>
        private bool mHasPlayDead = true;

        public override void OnLogicFrame(int _deltaTime)
        {
            this.mData.moveAfterDie = true;
            this.mData.speed = 0;
            if (this.mData.HP > 0)
            {
                this.mData.showHP = true;
                this.mHasPlayDead = false;
                // While alive, any non-attack state is replaced, including a leftover death
                // action.
                if (this.mAIState == null || !(this.mAIState is Assets.Lib.Fight.Action.EnemyAI.BatteryAI.BatteryAIAttack))
                {
                    this.mAIState = new Assets.Lib.Fight.Action.EnemyAI.BatteryAI.BatteryAIAttack();
                    this.mAIState.SetData(this.mData);
                }
            }
            else
            {
                this.mData.showHP = false;
                if (this.mHasPlayDead == false)
                {
                    this.mHasPlayDead = true;
                    // Installed once per death. When it reports AIEnd the state is cleared, and
                    // nothing runs until HP is above 0 again.
                    this.mAIState = new SubAI.SubAIPlayAction(204, 1000, false, 1000);
                    this.mAIState.SetData(this.mData);
                }
            }

            if (this.mAIState != null)
            {
                this.mAIState.OnLogicFrame(_deltaTime);
                if (this.mAIState.AIEnd == true)
                {
                    this.mAIState = null;
                }
            }
        }
    }
}
