/*
 * Tracks two-finger pinches on touch screens and turns them into a zoom distance: fingers
 * spreading apart lower mDistance, fingers closing raise it, in steps of 0.5 per frame where
 * either touch moved.
 */
using UnityEngine;

/// <summary>
/// Scale gestures.
/// 摄像机移动 实现手机双指放大缩小  挂在摄像机下面脚本
/// </summary>
public class ScaleGestures : MonoBehaviour
{

    private Transform mTarget;
    /// <summary>
    /// Starts at 10 and stays within 3 to 18.5 under Update's limits.
    /// </summary>
    private float mDistance = 10.0f;
    private float mXSpeed = 250.0f;
    private float mYSpeed = 120.0f;
    private float mYMinLimit = -20f;
    private float mYMaxLimit = 80f;
    private float mX = 0.0f;
    private float mY = 0.0f;
    private Vector2 mOldPosition1;   //旧触控点1
    private Vector2 mOldPosition2;   //旧触控点2
    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        mX = angles.x;
    }

    void Update()
    {

        if (Input.touchCount > 1 && (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved))
        {
            Vector2 vNewPosition1 = Input.GetTouch(0).position;   //朝着触控点1新位置触控点位置
            Vector2 vNewPosition2 = Input.GetTouch(1).position;
            // Old positions start at zero and are refreshed only in this branch, so a gesture's
            // first frame is compared with the previous gesture's last positions, or with the
            // origin.
            if (isEnlarge(mOldPosition1, mOldPosition2, vNewPosition1, vNewPosition2))
            {
                if (this.mDistance > 3)
                {
                    this.mDistance -= 0.5f;
                }
            }
            else
            {
                if (this.mDistance < 18.5)
                {
                    this.mDistance += 0.5f;
                }
            }
            mOldPosition1 = vNewPosition1;
            mOldPosition2 = vNewPosition2;

        }
    }





    /// <summary>
    /// 两点之间触碰点变大则视图放大，反之视图变小
    /// </summary> 
    bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
    {

        //函数传入上一次触摸两点的位置，与本次触摸两点的位置计算出用户的手势  
        float leng1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        float leng2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
        // Equal distances return false, so an unchanged spread counts as closing and raises
        // mDistance.
        if (leng1 < leng2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
