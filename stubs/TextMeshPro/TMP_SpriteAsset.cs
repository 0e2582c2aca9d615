// Stand-in for TextMeshPro's sprite asset (inline emote images): plain stand-in, a blank placeholder.
namespace TMPro
{
    public class TMP_SpriteAsset : UnityEngine.ScriptableObject { }
}
