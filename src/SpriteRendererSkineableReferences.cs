/*
 * Binds SpriteRenderers to sprite mods through their sprite property.
 */
using UnityEngine;

public class SpriteRendererSkineableReferences : AbstractSkineableReferences<SpriteRenderer>
{
    protected override Sprite GetSprite(SpriteRenderer renderer)
    {
        if (renderer != null) return renderer.sprite;
        // A missing renderer yields null, so the base class skips it.
        return null; 
    }

    protected override void SetSprite(SpriteRenderer renderer, Sprite sprite)
    {
        renderer.sprite = sprite;
    }
}
