// Stand-in for the Unity engine's art assets (Sprite, Texture): blank placeholders carrying only
// their name.
namespace UnityEngine
{
    public class Texture : Object { }

    public partial class Sprite : Object { }
}
