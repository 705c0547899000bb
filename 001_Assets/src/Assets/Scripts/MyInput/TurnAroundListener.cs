/*
 * Classifies device tilt from the accelerometer into left, right, up, down or none each frame. It
 * stores the result in currentTurn and forwards the raw axis value to MyInput's turn events.
 */
using lib.singleton;
using UnityEngine;

namespace Assets.Scripts.MyInput
{
	public class TurnAroundListener
	{
		public Turn currentTurn = Turn.None;

		private float x;

		private float y;

		public void Update()
		{
			x = Input.acceleration.x;
			y = Input.acceleration.y;
			// The axis with the larger magnitude wins. For example, x = -0.3 and y = 0.1 gives
			// TurnLeft with -0.3. In the vertical branch, down needs y below -0.2 while any
			// positive y counts as up.
			if (Mathf.Abs(x) >= Mathf.Abs(y))
			{
				if (x < -0.1f)
				{
					currentTurn = Turn.TurnLeft;
					Singleton<MyInput>.instance.TurnHorizontalEvent(x);
				}
				else if (x > 0.1f)
				{
					currentTurn = Turn.TurnRight;
					Singleton<MyInput>.instance.TurnHorizontalEvent(x);
				}
				else
				{
					currentTurn = Turn.None;
				}
			}
			else if (y < -0.2f)
			{
				currentTurn = Turn.TurnDown;
				Singleton<MyInput>.instance.TurnVerticalEvent(y);
			}
			else if (y > 0f)
			{
				currentTurn = Turn.TurnUP;
				Singleton<MyInput>.instance.TurnVerticalEvent(y);
			}
			else
			{
				currentTurn = Turn.None;
			}
		}
	}
}
