/*
 * Makes an AI-controlled player circle a point while holding its distance between minDistance and
 * maxDistance. Every 300 ms it picks a fresh move direction from the current distance; the counter
 * starts at zero, so the first frame picks one at once. The caller has to refresh targetPos, as
 * PlayerAIAttackPlayer does each frame.
 */
using lib.utils;
using UnityEngine;
namespace Assets.Lib.Fight.Action.PlayerAI.SubAI
{
    public class PlayerAIWalkAround : AbsPlayerAI
    {
        public Vector3 targetPos { set; get; }


        public float minDistance;
        public float maxDistance;
        private int mChangeDirectTime = 300;
        private int mCurTime = 0;


        public override void OnLogicFrame(int _deltaTime)
        {
            base.OnLogicFrame(_deltaTime);
            mCurTime -= _deltaTime;
            if (mCurTime <= 0)
            {
                mCurTime = mChangeDirectTime;
                float dis = Vector3.Distance(targetPos, mData.logicMoveData.position);
                Vector2 moveDir = Vector2.zero;

                // Outside the band the player heads straight in or straight out; inside it, it
                // moves roughly sideways.
                if (dis > maxDistance)
                {
                    Vector3 v3 = (targetPos - mData.logicMoveData.position);

                    moveDir = v3.normalized;
                }
                else
                {
                    if (dis < minDistance)
                    {
                        moveDir = (mData.logicMoveData.position - targetPos).normalized;
                    }
                    else
                    {
                        Vector2 v2 = (targetPos - mData.logicMoveData.position);
                        float guiDir = Mathf.Atan2(v2.y, v2.x);
                        // The sideways angle is 67.5 to 112.5 degrees off the bearing. Beyond the
                        // band's midpoint both branches keep the result within 90 degrees of the
                        // target, so the player drifts inwards; nearer than the midpoint, adding
                        // PI where needed points it outwards. With bounds 5 and 10, a player 9
                        // units away circles while closing towards 7.5.
                        float ramdomV = RandomUtils.Range(67.5f * Mathf.Deg2Rad, 112.5f * Mathf.Deg2Rad);
                        if (dis > (minDistance + maxDistance) / 2)
                        {
                            if (ramdomV < 90 * Mathf.Deg2Rad)
                            {
                                guiDir += ramdomV;
                            }
                            else
                            {
                                guiDir = guiDir + ramdomV + Mathf.PI;
                            }
                        }
                        else
                        {
                            if (ramdomV < 90 * Mathf.Deg2Rad)
                            {
                                guiDir = guiDir + ramdomV + Mathf.PI;
                            }
                            else
                            {
                                guiDir += ramdomV;
                            }
                        }
                        moveDir = new Vector2(Mathf.Cos(guiDir), Mathf.Sin(guiDir));
                    }
                }
                mData.SetMoveDir(moveDir);
            }
        }
    }
}
