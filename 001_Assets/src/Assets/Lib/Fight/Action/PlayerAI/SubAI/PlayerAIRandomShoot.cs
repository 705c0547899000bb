/*
 * Lets an AI-controlled player fire at the nearest visible player or enemy while another behaviour
 * controls its movement. Two countdowns run on the same frame time: one re-selects the target
 * every 400 to 480 ms, the other re-aims and sets mData.canShoot on a period that shrinks as
 * AIDifficult rises. Both counters start at zero, so the first frame both selects a target and
 * aims.
 */
using Assets.Scripts.Scene;
using lib.Manager;
using lib.singleton;
using lib.utils;
using Lib.Define;
using Lib.Role;
using UnityEngine;
using System.Collections.Generic;
namespace Assets.Lib.Fight.Action.PlayerAI.SubAI
{
    public class PlayerAIRandomShoot : AbsPlayerAI
    {
        private const int TotalTime = 1200;
        private const int ShootDeltaTime = 400;
        private int mTime;
        private int mShootTime;
        private IRole mTarget;
        private int mShootDeltaTime;
        public PlayerAIRandomShoot()
        {
            // The 400 ms base is scaled by a random factor from 1 to 1.2, fixed for this instance,
            // giving 400 to 480 ms between target searches.
            mShootDeltaTime = (int)(ShootDeltaTime * RandomUtils.Range(1f, 1.2f));
        }

        public override void OnLogicFrame(int _deltaTime)
        {
            base.OnLogicFrame(_deltaTime);
            mTime -= _deltaTime;
            if (mTime < 0)
            {
                mTime = mShootDeltaTime;
                // The limit of 20 is bypassed while nearestRole is null, so the first unblocked
                // candidate is taken at any distance; after that a role replaces it only when
                // strictly nearer.
                float minDis = 20;
                IRole nearestRole = null;
                List<IRole> playerList = Singleton<PlayerManager>.instance.GetPlayerList();
                foreach (IRole ir in playerList)
                {
                    float tempdis = Vector3.Distance(ir.position, mData.logicMoveData.position);
                    // Players skip this player itself by id, while the enemy loop below has no id
                    // check. A role is only chosen when no Normal block lies on the straight line
                    // to it.
                    if (ir.canBeTarget && ir.id != mData.id)
                    {
                        if (null == nearestRole || tempdis < minDis)
                        {
                            if (!Singleton<MapDataMgr>.instance.CheckBlockWithLine(mData.logicMoveData.position, ir.position, new List<int>() { (int)BlockType.Normal }))
                            {
                                nearestRole = ir;
                                minDis = tempdis;
                            }
                        }
                    }
                }
                IRole[] enemyArr = Singleton<EnemyManager>.instance.GetEnemyArr();
                foreach (IRole ir in enemyArr)
                {
                    float tempdis = Vector3.Distance(ir.position, mData.logicMoveData.position);
                    if (ir.canBeTarget)
                    {
                        if (null == nearestRole || tempdis < minDis)
                        {
                            if (!Singleton<MapDataMgr>.instance.CheckBlockWithLine(mData.logicMoveData.position, ir.position, new List<int>() { (int)BlockType.Normal }))
                            {
                                nearestRole = ir;
                                minDis = tempdis;
                            }
                        }
                    }
                }
                // When nothing qualifies, mTarget becomes null and the next aim step sets canShoot
                // to false.
                mTarget = nearestRole;
            }
            mShootTime -= _deltaTime;
            if (mShootTime < 0)
            {
                // The aim period falls by 25 ms per difficulty step: AIDifficult 4 gives 400 − 100
                // = 300 ms.
                mShootTime = ShootDeltaTime - (int)(25f * mData.AIDifficult);
                if (null != mTarget)
                {
                    mData.canShoot = true;
                    Vector2 dir = mTarget.position - mData.logicMoveData.position;
                    float faceTo = 0;
                    // Players with a non-negative id get an offset of at least minradius degrees
                    // to a side chosen by coin flip; at AIDifficult 3 that is 12 to 24 degrees
                    // left or right. Other targets get a symmetric spread, ±8 degrees at the same
                    // difficulty.
                    if (mTarget is Player && mTarget.id >= 0)
                    {
                        float radius = 30 - mData.AIDifficult * 2;
                        float minradius = 18 - mData.AIDifficult * 2;
                        if (RandomUtils.value < 0.5f)
                        {
                            // Atan2 gives the bearing in radians; dividing by PI and multiplying
                            // by 180 turns it into degrees before the offset is added.
                            faceTo = Mathf.Atan2(dir.y, dir.x) / Mathf.PI * 180 + RandomUtils.Range(-radius, -1 * minradius);
                        }
                        else
                        {
                            faceTo = Mathf.Atan2(dir.y, dir.x) / Mathf.PI * 180 + RandomUtils.Range(minradius, radius);
                        }
                    }
                    else
                    {
                        float radius = 11 - mData.AIDifficult;
                        faceTo = Mathf.Atan2(dir.y, dir.x) / Mathf.PI * 180 + RandomUtils.Range(-radius, radius);
                    }
                    // Face is set equal to faceTo on both move data, so WalkAction.Update finds no
                    // angle difference and the turn takes effect at once instead of easing.
                    mData.logicMoveData.faceTo = faceTo;
                    mData.logicMoveData.face = faceTo;
                    mData.displayMoveData.faceTo = mData.logicMoveData.faceTo;
                    mData.displayMoveData.face = mData.logicMoveData.faceTo;
                }
                else
                {
                    mData.canShoot = false;
                }
            }
        }
    }
}
