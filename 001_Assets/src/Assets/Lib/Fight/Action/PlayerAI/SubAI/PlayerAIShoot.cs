/*
 * Keeps an AI-controlled player firing at one fixed target: every logic frame it sets
 * mData.canShoot, and every 400 to 480 ms it turns the player towards the target with a random
 * aiming error that narrows as AIDifficult rises. mShootTime starts at zero, so the first frame
 * aims at once.
 */
using lib.utils;
using Lib.Role;
using UnityEngine;

namespace Assets.Lib.Fight.Action.PlayerAI.SubAI
{
    public class PlayerAIShoot : AbsPlayerAI
    {
        private const int ChangeShootTime = 400;
        private IRole mTarget;
        private int mShootTime;
        private int mChangeShootTime;
        public PlayerAIShoot(IRole _target)
        {
            mTarget = _target;
            // A random factor from 1 to 1.2 on the 400 ms base, fixed for the lifetime of this
            // instance.
            mChangeShootTime = (int)(ChangeShootTime * RandomUtils.Range(1f, 1.2f));
        }


        public override void OnLogicFrame(int _deltaTime)
        {
            base.OnLogicFrame(_deltaTime);
            // Unlike PlayerAIRandomShoot, shooting is never switched off here and mTarget is read
            // without a null check, so the target passed to the constructor has to be non-null.
            mData.canShoot = true;
            mShootTime -= _deltaTime;
            if (mShootTime < 0)
            {
                mShootTime = mChangeShootTime;
                Vector2 dir = mTarget.position - mData.logicMoveData.position;

                float faceTo = 0;
                // Same spread as PlayerAIRandomShoot: at AIDifficult 0, players with a
                // non-negative id get an 18 to 30 degree offset to a random side, other roles ±11
                // degrees.
                if (mTarget is Player && mTarget.id >= 0)
                {
                    float radius = 30 - mData.AIDifficult * 2;
                    float minradius = 18 - mData.AIDifficult * 2;
                    if (RandomUtils.value < 0.5f)
                    {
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
                mData.logicMoveData.faceTo = faceTo;
                mData.logicMoveData.face = faceTo;
                mData.displayMoveData.faceTo = mData.logicMoveData.faceTo;
                mData.displayMoveData.face = mData.logicMoveData.faceTo;
            }
        }
    }
}
