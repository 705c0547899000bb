/*
 * Tests overlap between circles (spheres by distance), axis-aligned boxes and points, each
 * centered on a Vector3. Each CheckHit handles the shape pairs it knows and otherwise calls
 * CheckHit on the other shape with itself, so box versus circle is answered by CircleRange and
 * point versus anything by the other shape. Two points never hit.
 */
using UnityEngine;

namespace lib.Data
{
	/// <summary>
	/// 处理几种碰撞检测
	/// </summary>
	public class CircleRange : IRange
	{
		public float radius;

		public Vector3 center
		{
			get;
			set;
		}

		/// <summary>
		/// Circle tests use strict less-than, so exact contact is a miss.
		/// </summary>
		public bool CheckHit (IRange _range)
		{
			if (_range is CircleRange) {
				//between two circle
				if (Vector3.Distance (center, ((CircleRange)_range).center) < (radius + ((CircleRange)_range).radius)) {
					return true;
				}
				return false;
			} else if (_range is RectRange) {
				Vector3 position = ((RectRange)_range).center;
				Vector3 rectRange = ((RectRange)_range).range;
				// Per-axis rejection: a centre gap above half the box size plus the radius cannot
				// overlap, e.g. box width 2 and radius 0.5 reject an x gap above 1.5.
				if (Mathf.Abs (position.x - center.x) > rectRange.x / 2 + radius) {
					return false;
				}
				if (Mathf.Abs (position.y - center.y) > rectRange.y / 2 + radius) {
					return false;
				}
				if (Mathf.Abs (position.z - center.z) > rectRange.z / 2 + radius) {
					return false;
				}
				// Final test compares the distance from the centre to the closest point of the box
				// with the radius.
				Vector3 closest = new Vector3 (
					Mathf.Clamp (center.x, position.x - rectRange.x / 2, position.x + rectRange.x / 2),
					Mathf.Clamp (center.y, position.y - rectRange.y / 2, position.y + rectRange.y / 2),
					Mathf.Clamp (center.z, position.z - rectRange.z / 2, position.z + rectRange.z / 2));
				if (Vector3.Distance (closest, center) < radius) {
					return true;
				}
				return false;
			} else if (_range is PointRange) {
				if (Vector3.Distance (center, ((PointRange)_range).center) < (radius)) {
					return true;
				}
				return false;
			}
			
			return _range.CheckHit (this);
		}
	}

	public class RectRange : IRange
	{
		public Vector3 range;

		public Vector3 center
		{
			get;
			set;

		}

		/// <summary>
		/// Boxes overlap unless on some axis the centre gap exceeds the two half-sizes summed, e.g.
		/// widths 2 and 4 overlap while the x gap is at most 3. A point must lie within half the
		/// size on every axis, edges included.
		/// </summary>
		public bool CheckHit (IRange _range)
		{
			if (_range is RectRange) {
				Vector3 position = ((RectRange)_range).center;
				Vector3 rectRange = ((RectRange)_range).range;
				if (Mathf.Abs (position.x - center.x) > rectRange.x / 2 + range.x / 2) {
					return false;
				}
				if (Mathf.Abs (position.y - center.y) > rectRange.y / 2 + range.y / 2) {
					return false;
				}
				if (Mathf.Abs (position.z - center.z) > rectRange.z / 2 + range.z / 2) {
					return false;
				}
				
				return true;
			} else if (_range is PointRange) {
				Vector3 position = ((PointRange)_range).center;
				if (Mathf.Abs (position.x - center.x) > range.x / 2) {
					return false;
				}
				if (Mathf.Abs (position.y - center.y) > range.y / 2) {
					return false;
				}
				if (Mathf.Abs (position.z - center.z) > range.z / 2) {
					return false;
				}
				
				return true;
			}
			
			
			return _range.CheckHit (this);
		}
	}

	public class PointRange : IRange
	{
		public Vector3 center
		{
			get;
			set;
		}

		
		public bool CheckHit (IRange _range)
		{
			if (_range is PointRange) {
				return false;
			}
			return _range.CheckHit (this);
		}

	}

}
