// Engine stand-in (UnityEngine): axis-aligned box (center, extents); written from the game's calls, not Unity's code.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center { get; set; }
        // Half the size.
        public Vector3 extents { get; set; }

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }
    }
}
