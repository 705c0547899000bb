/*
 * Holds public fields for one hit result: a block id, two flags, a magnitude and two positions.
 */
using UnityEngine;

namespace Assets.Scripts.Scene
{
    public class BlockData
    {
        public int hitBlockId;
        public bool recheck;
        public bool isBlock;
        public float hitMagnitude;
        public Vector2 endPos;
        public Vector2 hitPos;
    }
}
