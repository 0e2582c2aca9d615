/*
 * Shows the current hero skin's damaged sprite and pins the hero's position to this object every
 * LateUpdate. The sprite is applied again on enable and whenever the skin service reports new
 * sprites. The object unsubscribes on destroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class DummyBouncer : MonoBehaviour
{
    private const string bounceSprite = "Lonk_Damaged";
    private SpriteRenderer spriteRenderer;
    private IHeroSkinsService skins;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        skins = Bridavia.Core.Get<IHeroSkinsService>();
        skins.onSpritesChange += SetSprite;
    }

    private void OnEnable()
    {
        SetSprite(skins.Current.Sprites);
    }

    private void SetSprite(Dictionary<string, Sprite> sprites)
    {
        if(spriteRenderer != null)
        {
            // The dictionary indexer throws if the current sprites lack this key.
            spriteRenderer.sprite = sprites[bounceSprite];
        }
    }

    private void OnDestroy()
    {
        spriteRenderer.sprite = null;
        skins.onSpritesChange -= SetSprite;
    }

    void LateUpdate()
    {
        Hero.instance.transform.position = transform.position;
    }
}
