// Engine stand-in (UnityEngine): shared seeded random source; written from the game's calls, not Unity's code.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static int s_seed = Environment.TickCount;
        static System.Random s_rng = new System.Random(s_seed);

        // Setting the seed restarts the sequence, so the same seed gives the same values.
        public static int seed
        {
            get { return s_seed; }
            set { s_seed = value; s_rng = new System.Random(value); }
        }

        // [0, 1], both ends included.
        public static float value { get { return s_rng.Next(0x1000000 + 1) / (float)0x1000000; } }

        // Uniform point in the unit ball.
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(value * 2f - 1f, value * 2f - 1f, value * 2f - 1f);
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }
    }
}
