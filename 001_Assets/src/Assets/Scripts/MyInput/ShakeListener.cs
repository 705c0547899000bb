/*
 * Detects a phone shake from accelerometer jolts, raising it through MyInput's Shake method. Every
 * frame it adds the size of the change in acceleration to a two-entry sliding window, and a shake
 * fires when the window's sum exceeds maxWeight while the 0.6-second cooldown is spent.
 */
using System.Collections.Generic;
using lib.singleton;
using UnityEngine;

namespace Assets.Scripts.MyInput
{
	public class ShakeListener
	{
		private Vector3 last = Vector3.zero;

		private int maxCount = 2;

		private float intervalTime = 0.6f;

		private Vector3 change;

		private List<float> changes = new List<float>();

		private int ShakeTimes;

		private float remainTime;

		private float weight;

		private float maxWeight = 1f;

		public void Update()
		{
			// A zero vector stands for "no reading yet", so the first frame measures a change of
			// zero instead of a jump from zero.
			if (last == Vector3.zero)
			{
				last = Input.acceleration;
			}
			change = Input.acceleration - last;
			last = Input.acceleration;
			Add(change.magnitude);
			weight = GetTotalChanges();
			// With maxCount 2 the test sums the last two jolts: for example, 0.7 and 0.5 give 1.2
			// > 1 and fire. remainTime must be exactly 0, which holds because the clamp below
			// floors it at 0 after the cooldown.
			if (weight > maxWeight && remainTime == 0f)
			{
				ShakeTimes++;
				remainTime = intervalTime;
				Singleton<MyInput>.instance.Shake();
			}
			remainTime -= Time.deltaTime;
			remainTime = Mathf.Max(remainTime, 0f);
		}

		private float GetTotalChanges()
		{
			int count = changes.Count;
			float num = 0f;
			for (int i = 0; i < count; i++)
			{
				num += changes[i];
			}
			return num;
		}

		/// <summary>
		/// Keeps at most maxCount values, oldest first, shifting left and overwriting the last slot
		/// once full.
		/// </summary>
		private void Add(float addValue)
		{
			int count = changes.Count;
			if (count < maxCount)
			{
				changes.Add(change.magnitude);
			}
			else
			{
				for (int i = 0; i < count - 1; i++)
				{
					changes[i] = changes[i + 1];
				}
				changes[count - 1] = addValue;
			}
		}
	}
}
