/*
 * mousePosition starts at the static value (10000, 10000), and Update has an empty body, so
 * nothing is polled.
 */
using UnityEngine;

namespace Assets.Scripts.MyInput
{
	public class PCMouseListener
	{
		public InputState currentState;

		private static Vector2 outer = new Vector2(10000f, 10000f);

		private Vector2 mousePosition = outer;

		private float lastDistance;

		private float rundownTime;

		public void Update()
		{
		}
	}
}
