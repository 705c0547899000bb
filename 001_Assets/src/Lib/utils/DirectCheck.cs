/*
 * Classifies an angle in degrees into one of four 90° sectors, where entry i of rangeList stands
 * for Direct value i+1; CheckInDirect widens the chosen sector by 5° on each side.
 */
using System.Collections.Generic;
using UnityEngine;

namespace lib.utils
{
	public class DirectCheck
	{
		public static List<Vector2> rangeList = new List<Vector2>() {
			new Vector2(-45,45),
			new Vector2(135,225),
			new Vector2(225,315),
			new Vector2(45,135)
		};

		// need a little easer when out range.
		public static bool CheckInDirect(float _angle, Direct _direct)
		{
			if (_direct == Direct.None) return false;

			int index = (int)_direct - 1;
			if (CheckInRange(_angle, rangeList[index].x - 5, rangeList[index].y + 5))//10°誤差で判定する
			{
				return true;
			}
			return false;
		}

		public static bool CheckInRange(float _angle, float _minAngle, float _maxAngle)
		{
			// Shifts the angle by whole turns into [min, min+360), e.g. 350 against -45:
			// floor(395/360) = 1, so the angle becomes -10, which is inside -45..45.
			int x = Mathf.FloorToInt((_angle - _minAngle) / 360);
			_angle = _angle - x * 360;

			if (_angle >= _minAngle && _angle <= _maxAngle)
			{
				return true;
			}
			return false;

		}

		// 1 2 3 4;
		public static Direct CheckDirect(float _angle)
		{
			for (int i = 0; i < rangeList.Count; ++i)
			{
				// Sector boundaries are shared, so 45 matches the first range because it is
				// checked first.
				if(CheckInRange(_angle, rangeList[i].x, rangeList[i].y))
				{
					return (Direct)(i + 1);
				}
			}

			return Direct.None;
		}
	}
}
