/*
 * Each frame, replaces the sprites on the listed SpriteRenderers and UI Images with the same-named
 * sprites of the current hero skin. The name-to-sprite map comes from the hero skins service in
 * Awake. It is replaced whenever the service raises onSpritesChange, and the handler is removed in
 * OnDestroy. The remap happens in LateUpdate, which runs after animation has set the frame's
 * sprites, so animated sprites are remapped too.
 */
using Bridavia;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinComponent : MonoBehaviour
{
    /// <summary>
    /// Static, so all instances share one service reference; each Awake reassigns it.
    /// </summary>
    static private IHeroSkinsService skinService;

    private IProgressionService progression;

    public SkinnableTypes skinnableType;
    public HeroSkinTypes debugSkinType;
    public SpriteRenderer[] skinnedSpriteRenderers;
    public Image[] skinnedImages;

    /// <summary>
    /// Sprites of the active skin keyed by sprite name; while this is null, LateUpdate changes
    /// nothing.
    /// </summary>
    Dictionary<string, Sprite> heroSkinDicctionary;

    void Awake()
    {
        skinService = Core.Get<IHeroSkinsService>();
        heroSkinDicctionary = skinService.Current.Sprites;

        // Paired with the removal in OnDestroy so the service stops calling this component once it
        // is destroyed.
        skinService.onSpritesChange += OnHeroSpritesChange;
    }

    void Start()
    {
        progression = Core.Get<IProgressionService>();
    }

    void OnDestroy()
    {
        skinService.onSpritesChange -= OnHeroSpritesChange;
    }

    /// <summary>
    /// Returns the current skin's sprites only for the Hero type, and null for any other type.
    /// </summary>
    Dictionary<string, Sprite> SelectSprites()
    {
        switch (skinnableType)
        {
            case SkinnableTypes.Hero:
                return skinService.Current.Sprites;
        }

        return null;
    }

    /// <summary>
    /// Applies debugSkinType through the shared skin service.
    /// </summary>
    void LoadDebugSkin()
    {
        skinService.Set(debugSkinType);
    }

    void OnHeroSpritesChange(Dictionary<string, Sprite> data)
    {
        heroSkinDicctionary = data;
    }

    void LateUpdate()
    {
        if (heroSkinDicctionary != null)
        {
            if (skinnedSpriteRenderers != null && skinnedSpriteRenderers.Length != 0)
            {
                foreach (var item in skinnedSpriteRenderers)
                {
                    // Entries that are null or have no sprite are skipped.
                    if (item != null && item.sprite != null)
                    {
                        var newSpriteName = item.sprite.name;
                        // The key is the sprite's current name; for example, a renderer showing
                        // "hero_run_0" receives the skin's sprite stored under "hero_run_0". Once
                        // a sprite is swapped, the new sprite's name must also be a key, or this
                        // warning repeats every frame.
                        if (heroSkinDicctionary.ContainsKey(newSpriteName))
                        {
                            item.sprite = heroSkinDicctionary[newSpriteName];
                        }
                        else
                        {
                            Debug.LogWarning("Sprite " + newSpriteName + " was not found in character skin", item);
                        }
                    }
                }
            }

            // Same remapping, applied to UI Images.
            if (skinnedImages != null && skinnedImages.Length != 0)
            {
                foreach (var item in skinnedImages)
                {
                    if (item != null && item.sprite != null)
                    {
                        var newSpriteName = item.sprite.name;
                        if (heroSkinDicctionary.ContainsKey(newSpriteName))
                        {
                            item.sprite = heroSkinDicctionary[newSpriteName];
                        }
                        else
                        {
                            Debug.LogWarning("Sprite " + newSpriteName + " was not found in character skin", item);
                        }
                    }
                }
            }
        }
    }
}
