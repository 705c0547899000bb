/*
 * Collision tests between a moving circle and a target circle. CheckHit sweeps the mover along a
 * segment and returns null on a miss. CheckHitCircle tests a single position and always returns a
 * result whose hit flag carries the answer, and CheckHitTest picks between the two by a config
 * type. HitResult.Compare orders results for sorting, and GetHitPoint finds where a shot line
 * enters a target's radius.
 */
using lib.config;
using Lib.Role;
using UnityEngine;

#pragma warning disable 1591
namespace lib.utils
{
    //用与返回碰撞检查的结果
    public class HitResult
    {
        /// <summary>
        /// Sorts ascending by distance, for List.Sort; when either side is null it returns -1.
        /// </summary>
        public static int Compare(HitResult _r1, HitResult _r2)
        {
            if (_r1 == null || _r2 == null)
                return -1;
            if (_r1.distance > _r2.distance)
                return 1;
            else if (_r1.distance < _r2.distance)
                return -1;
            return 0;
        }

        //检测碰撞的目标对象
        public IRole target { get; set; }
        //是否击中目标
        public bool hit { get; set; }
        //命中点与圆心的距离
        public float distance { get; set; }
        //命中回退距离
        public float moveback { get; set; }
    }

	/// <summary>
	/// 物理计算
	/// </summary>
	public class PhysicsUtils
    {
        /// <summary>
        /// 通过起始坐标 目标坐标 判断是否会击中还是什么什么情况下击中
        /// </summary>
        static public HitResult CheckHit(Vector3 _startPos, Vector3 _endPos, Vector3 _targetPos, float _bR, float _tR)
        {
            // Quick reject: the swept area fits inside a circle centred on the segment midpoint,
            // with a radius of half the segment plus both radii.
            Vector3 vtmp = (_startPos + _endPos) / 2;
            float fr = _bR + _tR + (Vector3.Distance(_startPos, _endPos) / 2);
            if (Vector3.Distance(vtmp, _targetPos) > fr)
            {
                return null;
            }
            float a = Vector3.Distance(_startPos, _targetPos);
            float b = Vector3.Distance(_endPos, _targetPos);
            float c = Vector3.Distance(_startPos, _endPos);

            // True only when neither the angle at the start nor the angle at the end is obtuse, so
            // the target's foot point lies on the segment itself.
            if (a * a <= b * b + c * c && b * b <= a * a + c * c)
            {

                // d is the distance from the start to the foot point along the segment, and p is
                // the perpendicular distance. Example: start at the origin, end (10,0,0), target
                // (4,3,0) and radii 2 and 2 give a 5, b about 6.71, c 10, d 4 and p 3, so a hit
                // with distance 4 and moveback 6.
                float d = (c + ((a * a - b * b) / c)) / 2;
                float p = Mathf.Sqrt(a * a - d * d);

                if (p < _bR + _tR)
                {
                    HitResult result = new HitResult();
                    result.hit = true;
                    result.distance = d;
                    result.moveback = c - d;
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// 通过中心点判断是否会击中
        /// </summary>
        static public HitResult CheckHitCircle(Vector3 _pos, Vector3 _targetPos, float _bR, float _tR)
        {
            HitResult result = new HitResult();
            result.hit = Vector3.Distance(_pos, _targetPos) <= _bR + _tR;
            result.distance = 0;
            result.moveback = 0;
            return result;
        }

        public static HitResult CheckHitTest(Vector3 _startPos, Vector3 _endPos, Vector3 _targetPos, float _bR, float _tR, int _type)
        {
            if (_type == ConfigDefines.CHECK_HIT_LINE)
            {
                return CheckHit(_startPos, _endPos, _targetPos, _bR, _tR);
            }
            else
            {
                // Every other type falls through to the single-point test, which ignores _endPos.
                return CheckHitCircle(_startPos, _targetPos, _bR, _tR);
            }
        }

        //投影加垂足 求交点
        public static  Vector3 GetHitPoint(Vector3 _startPos, Vector3 _endPos, Vector3 _targetPos, float _tR)
        {
            Vector3 ba = _endPos - _startPos;
            Vector3 bc = _targetPos-_startPos;

            // v is the target offset projected onto the shot line and imp_len is the perpendicular
            // gap; when the gap exceeds _tR, the foot of the perpendicular is returned.
            Vector3 v = Vector3.Project(bc, ba);
            float imp_len = Vector3.Distance(bc, v);
            if (imp_len > _tR)
            {//未交锋
                return _startPos + v;
            }
            else
            {//击中 求交点
                // Sign of the dot product tells whether the projection points along the shot. Example:
                // start origin, end (10,0,0), target (5,0,0), _tR 3 gives (2,0,0).
                if(Vector3.Dot(ba, v) >0)
                {//同向
                    return _startPos + v.normalized * (v.magnitude - Mathf.Sqrt(_tR * _tR - imp_len * imp_len)); 
                }
                else
                {
                    return _startPos + v.normalized * (v.magnitude + Mathf.Sqrt(_tR * _tR - imp_len * imp_len)); 
                }
            }
        }
	}
}
