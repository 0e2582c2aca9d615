// Stand-in for the Unity engine's Sprite creation: plain stand-in. A created sprite keeps the
// texture, the area of it and the pixels per unit it was cut with; nothing is drawn.
namespace UnityEngine
{
    public partial class Sprite
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
    }
}
