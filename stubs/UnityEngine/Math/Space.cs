// Engine stand-in (UnityEngine): coordinate space for Transform calls; written from the game's calls, not Unity's code.
namespace UnityEngine
{
    public enum Space
    {
        Self = 1
    }
}
