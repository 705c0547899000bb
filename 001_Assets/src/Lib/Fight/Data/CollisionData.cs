/*
 * Describes one moving hit shape and tests it against a quadtree node; the node descends into its
 * children only when this returns true. A box check of centerPos ± halfX/halfY against the node's
 * center ± half sizes rejects far nodes early. Otherwise, each object in the node with Hp above
 * zero goes to PhysicsUtils, and each hit on an id other than myId is appended to mHitTargetList.
 */
using System.Collections.Generic;
using UnityEngine;
using lib.utils;
using Lib.Role;
using lib.config;

namespace Lib.Fight.Data
{
    public class CollisionData
    {
        /// <summary>
        /// Assigned by the caller before HitTest; hits from every visited node pile up here.
        /// </summary>
        public List<HitResult> mHitTargetList;
        public int myId;
        public Vector3 startPos;
        public Vector3 endPos;
        public Vector3 moveVector;
        public Vector3 speedVector;
        public Vector3 crossVector;

        //形状数据
        public Vector3 centerPos;
        public float halfMove;
        public float halfWidth;
        public float halfX;
        public float halfY;

        public int hitTestType = 0;//0射线碰撞 1有方向性的范围碰撞

        public bool HitTest(QuadTree _quadTree)
        {
            //快速筛选

            Vector2 dr = new Vector2(centerPos.x - _quadTree.x, centerPos.y - _quadTree.y);

            // Example: centerPos.x 5 and halfX 1 against node x 0 with halfX 3 gives 5 - 1 - 3 = 1
            // > 0, so the node is rejected.
            if ( Mathf.Abs(dr.x) - halfX - _quadTree.halfX > 0)
            {
                return false;
            }

            if (Mathf.Abs(dr.y) - halfY - _quadTree.halfY > 0)
            {
                return false;
            }

            AbsRole enemy;
            AbsRole[] arr = _quadTree.objects.GetArray();
            int len = _quadTree.objects.GetLength();
            HitResult hitResult;
            for (int i = 0; i < len; ++i)
            {
                enemy = arr[i];
                if (enemy.Hp > 0)
                {
                    // Type 0 tests the segment from startPos to endPos; any other type tests only
                    // endPos and passes hitTestType as the check kind.
                    if (hitTestType == 0  )
                    {
                        hitResult = PhysicsUtils.CheckHitTest(startPos, endPos, enemy.position, halfWidth, enemy.data.range, ConfigDefines.CHECK_HIT_LINE);
                    }
                    else
                    {
                        hitResult = PhysicsUtils.CheckHitTest(endPos, endPos, enemy.position, halfWidth,enemy.data.range, hitTestType);
                    }
                    if (hitResult != null && hitResult.hit && myId != enemy.id)
                    {
                        hitResult.target = enemy;
                        mHitTargetList.Add(hitResult);
                    }
                }
            }

            // True even with no hits, because the node passed the box check and its children may
            // still hold targets.
            return true;
        }
        
    }
}
