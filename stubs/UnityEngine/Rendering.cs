// Stand-in for the Unity engine's 2D rendering (Renderer, SpriteRenderer, Sprite, Texture2D): plain
// data holders. Sprites and textures are blank placeholders carrying only their name.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        Texture2D() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
    }
}
