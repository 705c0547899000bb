/*
 * One trail sample: world position, drift velocity and creation time.
 */
using UnityEngine;

namespace Lib.Fight.Effect
{
	/// <summary>
	/// 托尾数据
	/// </summary>
	class ParticleData
	{
		public Vector3 position;
		public Vector3 speed;
		public float time;
	}
}
