/*
 * Applies a skill's damage to players inside a circle or a facing sector around its owner. With a
 * check time of -1 it tests on every frame; otherwise it tests once, on the first frame whose
 * accumulated time exceeds the check time. Each player who is hit is remembered by id, so a player
 * is damaged at most once per instance, and dead players are ignored.
 */
using Lib.Role;
using lib.singleton;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Lib.Fight.Action.EnemyAI.SubAI
{
    public class SubAICheckHit : AbsSubAI
    {
        private int mCheckTime;

        private int mRangeType;
        private int mParam1;
        private int mParam2;

        private int mDamage;

        private bool mHasCheck;

        /// <summary>
        /// This list is never cleared, so it lasts for the whole instance, in the every-frame mode
        /// too.
        /// </summary>
        private List<int> mHitList = new List<int>();

        public SubAICheckHit(int _checkTime, int _rangeType, int _param1, int _param2, int _damage)
        {
            mCheckTime = _checkTime;
            mRangeType = _rangeType;
            mParam1 = _param1;
            mParam2 = _param2;
            mDamage = _damage;
        }

        public override void OnLogicFrame(int _deltaTime)
        {
            // A check time of -1 means test on every frame instead of once.
            if(mCheckTime == -1)
            {
                mCurTime += _deltaTime;
                if (mCurTime >= 50) mCurTime = 0;
                CheckHit();
            }
            else
            {
                if (!mHasCheck)
                {
                    mCurTime += _deltaTime;
                    // The comparison is strict: a check time of 300 at 100 per frame fires on the
                    // fourth frame, when the total reaches 400.
                    if (mCurTime > mCheckTime)
                    {
                        mHasCheck = true;
                        CheckHit();
                    }
                }
            }
            base.OnLogicFrame(_deltaTime);
        }

        private int mCurTime = 0;

        private void CheckHit()
        {
            List<IRole> playerList = Singleton<lib.Manager.PlayerManager>.instance.GetPlayerList();
            float angle = 360;
            for (int i = 0; i < playerList.Count; i++)
            {
                IRole player = playerList[i];
                if (player.Hp <= 0 || mHitList.Contains(player.id)) continue;
                switch (mRangeType)
                {
                    // Type 1 is a circle. param1 is in thousandths, so 3000 means a radius of 3.
                    case 1:
                        {
                            if (Vector3.Distance(player.position, mData.logicMoveData.position) < mParam1/1000f)
                            {
                                PlayerBeHit(player);
                            }
                            break;
                        }
                    // Type 2 is a sector of param2 degrees, centred on the owner's facing in
                    // degrees, inside the same radius.
                    case 2:
                        {
                            angle = mParam2;
                            if (Vector3.Distance(player.position, mData.logicMoveData.position) < mParam1 / 1000f)
                            {
                                Vector2 direct = player.position - mData.logicMoveData.position;
                                float playerAngle = Mathf.Atan2(direct.y, direct.x);
                                // Comparing cosines avoids wrapping the angles. With param2 at 90
                                // the limit is cos 45° ≈ 0.707, so a player 30° off the facing
                                // (cos ≈ 0.866) is hit and one exactly 45° off is not.
                                if (Mathf.Cos(playerAngle - mData.logicMoveData.face / 180f * Mathf.PI) > Mathf.Cos(mParam2 / 180f / 2f * Mathf.PI))
                                {
                                    PlayerBeHit(player);
                                }
                            }
                            break;
                        }
                }
            }

            // In debug mode the tested shape is recorded for drawing after each check.
            if (Singleton<myDebug.SkillRangeManager>.instance.isInDebug)
            {
                Singleton<myDebug.SkillRangeManager>.instance.AddSkillRange(new myDebug.SkillRange()
                {
                    position = mData.logicMoveData.position,
                    range = mParam1 / 1000f,
                    angle = angle,
                    direct = mData.logicMoveData.face
                });
            }
        }

        private void PlayerBeHit(IRole _role)
        {
            mHitList.Add(_role.id);
            _role.Attacked(mDamage, RoleType.Enemy, mData.id);
        }
    }
}
