// Stand-in for the Unity engine's texture creation and image decoding (Texture2D constructors,
// GetPixels, RectInt, TextureFormat, ImageConversion.LoadImage): plain stand-in. A texture is a blank placeholder; an
// image loads when its bytes start with a PNG or JPEG signature, and nothing is decoded.
using System.Linq;

namespace UnityEngine
{
    public partial class Texture2D
    {
        Texture2D() { }

        public Texture2D(int width, int height) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) { }

        /// <summary>A blank texture: every pixel of the block reads clear.</summary>
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) => new Color[blockWidth * blockHeight];
    }

    [System.Serializable]
    public struct RectInt
    {
        public int x, y, width, height;

        public RectInt(int x, int y, int width, int height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }
    }

    public enum TextureFormat
    {
        RGBA32 = 4,
    }

    public static class ImageConversion
    {
        static readonly byte[] Png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
        static readonly byte[] Jpeg = { 0xFF, 0xD8, 0xFF };

        public static bool LoadImage(this Texture2D texture, byte[] data) =>
            data != null && (data.Take(Png.Length).SequenceEqual(Png) || data.Take(Jpeg.Length).SequenceEqual(Jpeg));
    }
}
