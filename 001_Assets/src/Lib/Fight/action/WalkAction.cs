/*
 * Advances one MoveData by a time step: position, collision with map blocks, gravity and facing.
 * Update does the work and serves any MoveData passed to it; OnLogicFrame applies it to the data
 * stored by SetData, which has to be called first. Speed and gravity are per-unit vectors
 * multiplied by _deltaTime, and facing is in degrees.
 */
using lib.Data;
using Lib.Define;
using lib.singleton;
using lib.utils;
using Assets.Scripts.Scene;
using UnityEngine;
using WELDAREX.UI.Component.Data;
namespace Lib.Fight.action
{
    public class WalkAction : IAction<MoveData>
    {
        private MoveData mMoveData;
        public bool hasRange { get; set; }

        public void Update(int _deltaTime, MoveData _moveData)
        {
            var pos = _moveData.position;
            // Once blocked with stopWhenBlock set, the whole step returns early, skipping gravity
            // and turning too; nothing here clears isBlock in that case, so the data stays still
            // until other code resets it.
            if (_moveData.stopWhenBlock && _moveData.isBlock) return;

            Vector3 newPos;

            if (_moveData.isMoveTo)
            {
                // Move-to mode compares the remaining distance with one step of speedValue; when
                // it is shorter, the position snaps to the goal, speed is zeroed and the mode
                // ends.
                if (Vector3.Distance(_moveData.moveToPos, pos) < _moveData.speedValue * _deltaTime)
                {
                    newPos = _moveData.moveToPos;
                    _moveData.speed = Vector3.zero;
                    _moveData.isMoveTo = false;
                }
                else
                {
                    newPos = pos + (_moveData.moveToPos - pos).normalized * _deltaTime * _moveData.speedValue;
                }
            }
            else
            {
                newPos = _moveData.position + _moveData.speed * _deltaTime;
            }

            if (hasRange)
            {
                newPos = PositionUtils.LimitToRange(newPos, GlobalDefine.WalkRange);
            }

            if (pos != newPos)
            {
                // Sweeps a circle of radius range from pos to newPos against the listed block
                // types.
                var resultData = Singleton<MapDataMgr>.instance.CheckBlockWithCircle(pos, newPos, _moveData.range, _moveData.blockList, -1);
                // With smooth blocking, a slide result flagged recheck is tested again from pos to
                // its end point with the hit block id passed, and a new hit cuts the slide short
                // at that hit position.
                if (resultData!=null&&_moveData.isBlockSmootchMove&&resultData.recheck)
                {
                   BlockData hitBlock= Singleton<MapDataMgr>.instance.CheckBlockWithCircle(pos, resultData.endPos, _moveData.range, _moveData.blockList, resultData.hitBlockId);
                   if (hitBlock!=null&&hitBlock.isBlock)
                   {
                       resultData.endPos = hitBlock.hitPos;
                   }
                }
                if (resultData != null && resultData.isBlock)
                {
                    _moveData.isBlock = true;
                    if (_moveData.isBlockSmootchMove)
                    {

                        if (resultData.endPos.x != pos.x || resultData.endPos.y != pos.y)
                        {
                            _moveData.position = new Vector3(resultData.endPos.x, resultData.endPos.y, _moveData.position.z);

                        }
                    }
                    else
                    {
                        _moveData.position = resultData.hitPos;
                    }
                }
                else
                {
                    _moveData.isBlock = false;
                    _moveData.position = newPos;
                }
            }
            else
            {
                _moveData.position = newPos;
            }
            // Gravity is added after moving, so it only affects the next step.
            _moveData.speed = _moveData.speed + _moveData.gravity * _deltaTime;
            // Turning is limited to one degree per unit of _deltaTime: a step of 16 turns at most
            // 16 degrees.
            _moveData.maxRotation =_deltaTime * 1f;
            float jiajiao = _moveData.faceTo - _moveData.face;

            if (jiajiao == 0) return;

            // The difference is folded once into −180..180 so the turn takes the short way: face
            // 350 and faceTo 10 give −340, folded to 20, so face increases.
            if (jiajiao > 180) jiajiao -= 360;

            if (jiajiao < -180) jiajiao = 360 + jiajiao;

            if (Mathf.Abs(jiajiao) < _moveData.maxRotation)
            {
                _moveData.face = _moveData.faceTo;
            }
            else if (jiajiao < 0)
            {
                _moveData.face -= _moveData.maxRotation;
            }
            else if (jiajiao > 0)
            {
                _moveData.face += _moveData.maxRotation;
            }
        }

        public void SetData(MoveData _data)
        {
            mMoveData = _data;
        }
        public void OnNatureFrame(int _deltaTime)
        {

        }

        public void OnLogicFrame(int _deltaTime)
        {
            Update(_deltaTime, mMoveData);
        }

        public void OnDisplayFrame(int _deltaTime)
        {

        }

        public void OnDisplayFrameEnd()
        {}
    }
}
