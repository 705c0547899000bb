/*
 * Plane position helpers: they clamp a point to a rectangle and turn degree angles into directions
 * or rotations in the XY plane.
 */
using UnityEngine;

#pragma warning disable 1591
namespace lib.utils
{
    public class PositionUtils
    {
        //将位置限制在某个优先区域内
        public static Vector3 LimitToRange(Vector3 _pos, Vector4 _range)
        {
            // _range holds minimum x, minimum y, maximum x and maximum y in x, y, z and w; the z
            // of _pos is left unchanged.
            if (_pos.x < _range.x)
                _pos.x = _range.x;
            if (_pos.y < _range.y)
                _pos.y = _range.y;
            if (_pos.x > _range.z)
                _pos.x = _range.z;
            if (_pos.y > _range.w)
                _pos.y = _range.w;
            return _pos;
        }

        public static Vector3 GetDirectByAngle(float _angle)
        {
            return new Vector3(Mathf.Cos(_angle / 180 * Mathf.PI), Mathf.Sin(_angle / 180 * Mathf.PI), 0);
        }

        /// <summary>
        ///  矩阵坐标系变换
        /// </summary>
        public static Vector3 GetPositionByFace(float _angle, Vector3 _pos)
        {
            float temp = _angle / 180 * Mathf.PI;
            // Rotates counter-clockwise by _angle degrees, so (1,0) at 90 becomes about (0,1); the
            // result's z is 0.
            return new Vector3(_pos.x * Mathf.Cos(temp) - _pos.y * Mathf.Sin(temp), _pos.x * Mathf.Sin(temp) + _pos.y * Mathf.Cos(temp));
        }

    }
}
