/*
 * Holds the state of one swept hit test: a segment widened by a half width, the vectors and
 * extents derived from it, and the hit list and flags used while the quad tree is searched.
 */
using Lib.Role;
using System.Collections.Generic;
using UnityEngine;
using SolneDor;

namespace Lib.Fight.Data
{
    /// <summary>
    /// 碰撞数据
    /// </summary>
    public class CollisionData
    {
        //不用碰撞的id
        public int myId;
        /// <summary>
        /// EnemyTreeManager.CheckHit pads these by the radius at both ends, while centerPos and
        /// halfMove come from the unpadded segment.
        /// </summary>
        public Vector3 startPos;
        public Vector3 endPos;
        public List<lib.utils.HitResult> mHitTargetList = null;
        public Vector3 moveVector;
        public Vector3 speedVector;
        public Vector3 crossVector;
        public Vector3 centerPos;
        public float halfMove;
        public float halfWidth;
        public float halfX;
        public float halfY;
        public int hitTargetCount = 0;
        //是否继续碰撞
        public bool hitTest = true;
        public bool isShootEnd = false;
        public int type = 0;

        //碰撞类型
        public int hitTestType;
    }
}
