/*
 * Creates a new one-pixel ARGB32 texture filled with a single colour, without mipmaps.
 */
using UnityEngine;

#pragma warning disable 1591
namespace lib.utils
{
    public class TextureUtils
    {

        public static Texture2D GetTextureByColor(Color _color)
        {
            Texture2D _tex = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            _tex.SetPixel(0, 0, _color);
            // Apply uploads the pixel so the texture can be drawn.
            _tex.Apply();
            return _tex;
        }
    }
}
