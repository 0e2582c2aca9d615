// Stand-in for TextMeshPro's sprite asset (inline emote images): plain stand-in, a data holder for its
// sprite sheet and the assets searched after it; nothing is rendered.
using System.Collections.Generic;

namespace TMPro
{
    public class TMP_SpriteAsset : UnityEngine.ScriptableObject
    {
        public UnityEngine.Texture spriteSheet;
        public List<TMP_SpriteAsset> fallbackSpriteAssets = new List<TMP_SpriteAsset>();
    }
}
