/*
 * Holds one moving object's position, velocity, target and facing, and hands each update to an
 * optional WalkAction. ResetData copies another instance's movement state field by field, and
 * StopMove freezes the instance: while stopped, ResetData copies nothing and Update only advances
 * moveTime. Facing angles are in degrees, folded toward -180 to 180 on assignment.
 */
using UnityEngine;
using Lib.Fight;
using lib.exportConfig;
using Lib.Fight.action;
using lib.Data;
using System.Collections.Generic;

namespace lib.Data
{
    public class MoveData : IActionData
    {
        public Vector3 gravity = Vector3.zero;
        public Vector3 speed = Vector3.zero;
        public Vector3 position = Vector3.zero;
        public Vector3 moveToPos = Vector3.zero;

        public float range = 0.2f;
        public bool isSelf { get; set; }
        public bool stopWhenBlock { get; set; }

        public float speedValue;
        public bool isMoveTo;

        float m_faceTo;
        /// <summary>
        /// Folds by a single 360 step, so inputs from -540 to 540 land in -180 to 180, e.g. 270
        /// becomes -90; larger values stay outside.
        /// </summary>
        public float faceTo
        {
            get
            {
                return m_faceTo;
            }

            set
            {
                m_faceTo = value;

                if (m_faceTo > 180)
                {
                    m_faceTo -= 360;
                }

                if (m_faceTo < -180)
                {
                    m_faceTo += 360;
                }
            }
        }
        float m_face;
        /// <summary>
        /// Same single-step fold as faceTo.
        /// </summary>
        public float face
        {
            get
            {
                return m_face;
            }

            set
            {
                m_face = value;
                if (m_face > 180)
                {
                    m_face -= 360;
                }

                if (m_face < -180)
                {
                    m_face += 360;
                }
            }
        }

        public float maxRotation;
        public bool isBlock { get; set; }
        public int moveTime;

        public int mark { get; set; }

        public WalkAction walkAction;

        public const float RotationSpeed = 1f;

        bool m_stop = false;
        public void StopMove(bool _value)
        {
            m_stop = _value;
        }

        /// <summary>
        /// Copies vector components into the existing fields; face, faceTo, maxRotation, mark,
        /// isSelf, stopWhenBlock, blockList, isBlockSmootchMove and the stop state are not copied,
        /// and walkAction is shared by reference.
        /// </summary>
        public void ResetData(MoveData _data)
        {
            if (m_stop)
            {
                return;
            }

            gravity.x = _data.gravity.x;
            gravity.y = _data.gravity.y;
            gravity.z = _data.gravity.z;

            speed.x = _data.speed.x;
            speed.y = _data.speed.y;
            speed.z = _data.speed.z;

            position.x = _data.position.x;
            position.y = _data.position.y;
            position.z = _data.position.z;

            moveToPos.x = _data.moveToPos.x;
            moveToPos.y = _data.moveToPos.y;
            moveToPos.z = _data.moveToPos.z;

            speedValue = _data.speedValue;
            isMoveTo = _data.isMoveTo;
            moveTime = _data.moveTime;
            isBlock = _data.isBlock;
            range = _data.range;

            walkAction = _data.walkAction;
        }

        public List<int> blockList;

        public bool isBlockSmootchMove;

        /// <summary>
        /// moveTime keeps counting while stopped; the WalkAction is rebound to this instance before
        /// each run.
        /// </summary>
        public void Update(int _deltaTime)
        {
            moveTime += _deltaTime;

            if (m_stop)
            {
                return;
            }

            if (walkAction != null)
            {
                walkAction.SetData(this);
                walkAction.OnLogicFrame(_deltaTime);
            }
        }

        public int GetMoveTime()
        {
            return moveTime;
        }
    }


}
