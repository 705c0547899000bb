/*
 * Runs a placed mine as an enemy entity. It idles with a slow animation and is hidden on every
 * client except its owner's until it is triggered. It triggers when any other player or enemy
 * comes within 1 plus that role's range, or once its lifetime passes 25000. After triggering it
 * waits past 500, fires two weapons from its position for its owner through EmitterAction, and
 * flags itself for destruction.
 */
using System.Collections.Generic;
using UnityEngine;
using Lib.Fight.action;
using Lib.Role;
using lib.config;
using lib.Manager;
using lib.exportConfig;
using Assets.Scripts.UI.Login;
using lib.Data;
using lib.singleton;
using SubAI = Assets.Lib.Fight.Action.EnemyAI.SubAI;

namespace Lib.Fight.action
{
    public class EnemyAIMine : AbsEnemyAI
    {
        private SubAI.AbsSubAI mAIState;

        private EmitterData mEmitterData;

        private EmitterAction mAction;

        /// <summary>
        /// Set by StartBoom. Once true, the proximity check stops and the countdown runs every
        /// frame.
        /// </summary>
        private bool mToBoom;

        private int mBoomTime;

        private int mLifeTime;

        private bool mHasInit;

        public override void OnLogicFrame(int _deltaTime)
        {
            if (this.mHasInit == false)
            {
                this.mHasInit = true;
                // Idle look, set on the first tick only: sequence 212 looping at 1 frame per
                // second.
                SequenceConfig ac = Singleton<ConfigManager>.instance.GetConfigByKey<SequenceConfig>(ConfigIndex.Sequence, 212);
                mData.curAnimation = new SpriteAnimationGroup() { cfg = ac, cycle = true, framesPerSecond = 1 };
            }
            // The owner's own client always sees the mine; other clients see it only once it is
            // counting down.
            if (mData.owner.id == Singleton<LoginDataManager>.instance.playerId)
            {
                if (this.mToBoom)
                {
                    mData.Visible = true;
                    this.BoomCountDown(_deltaTime);
                }
                else
                {
                    mData.Visible = true;
                    this.CheckBoom();
                }
            }
            else
            {
                if (this.mToBoom)
                {
                    mData.Visible = true;
                    this.BoomCountDown(_deltaTime);
                }
                else
                {
                    mData.Visible = false;
                    this.CheckBoom();
                }
            }

            this.mLifeTime += _deltaTime;
            // A mine that has not been triggered within 25000 triggers itself.
            if (this.mLifeTime > 25000)
            {
                this.StartBoom();
            }
        }

        private void BoomCountDown(int _deltaTime)
        {
            this.mBoomTime += _deltaTime;
            // The null check on mEmitterData makes the blast happen only once. The same
            // EmitterData is then re-armed with a second weapon and fired again from the same spot
            // at face 0, with both shots credited to the owner's id.
            if (this.mBoomTime > 500 && this.mEmitterData == null)
            {
                Debug.LogError("地雷爆炸，发射子弹");
                mEmitterData = new lib.Data.EmitterData();
                mEmitterData.SetWeapon(301);
                mAction = new EmitterAction();
                mAction.Fire(mEmitterData, mData.owner.id, 0, mData.logicMoveData.position);

                mEmitterData.SetWeapon(302);
                mAction.Fire(mEmitterData, mData.owner.id, 0, mData.logicMoveData.position);

                this.mData.needDestroy = true;
            }
        }

        private void CheckBoom()
        {
            // Arming delay: for the first 500 of its life the mine ignores everyone nearby.
            if (this.mLifeTime < 500)
            {
                return;
            }

            List<IRole> plist = Singleton<PlayerManager>.instance.GetPlayerList();
            foreach (IRole p in plist)
            {
                // Any player except the owner triggers it, using 1 plus that player's data.range
                // as the reach.
                if (p.id != this.mData.owner.id && Vector3.Distance(this.mData.logicMoveData.position, p.position) < 1f + p.data.range)
                {
                    this.StartBoom();
                    return;
                }
            }
            IRole[] eList = Singleton<EnemyManager>.instance.GetEnemyArr();
            foreach (IRole e in eList)
            {
                // Enemies trigger it too, except the mine itself; the owner exclusion applies only
                // to players.
                if (e.id != mData.id && Vector3.Distance(mData.logicMoveData.position, e.position) < 1f + e.data.range)
                {
                    this.StartBoom();
                    return;
                }
            }
        }

        private void StartBoom()
        {
            Debug.LogError("地雷准备爆炸");
            this.mToBoom = true;
            // Triggered look: sequence 211 looping at 10 frames per second.
            SequenceConfig ac = Singleton<ConfigManager>.instance.GetConfigByKey<SequenceConfig>(ConfigIndex.Sequence, 211);
            mData.curAnimation = new SpriteAnimationGroup() { cfg = ac, cycle = true, framesPerSecond = 10 };
        }
    }
}
