using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hero sprite sheets for mod skins. A mod's texture is cut as the placeholder skin's sheet is cut,
/// so every sprite keeps the name the hero's sprites are swapped by.
/// </summary>
public static class HeroSpriteSheetUtils
{
    private static readonly string PLACEHOLDER_PATH = "Sprites/Skins/Hero/" + HeroSkinTypes.Placeholder;
    private static readonly Vector2 PIVOT = new Vector2(0.5f, 0.5f);

    /// <summary>
    /// The sprites shown while a mod's texture is still loading.
    /// </summary>
    public static Dictionary<string, Sprite> PlaceholderSpriteSheet
    {
        get
        {
            var sheet = new Dictionary<string, Sprite>();
            foreach (var sprite in Resources.LoadAll<Sprite>(PLACEHOLDER_PATH))
            {
                sheet[sprite.name] = sprite;
            }
            return sheet;
        }
    }

    public static Dictionary<string, Sprite> CreateSpriteSheet(Texture2D texture)
    {
        var sheet = new Dictionary<string, Sprite>();
        foreach (var layout in Resources.LoadAll<Sprite>(PLACEHOLDER_PATH))
        {
            Sprite sprite = Sprite.Create(texture, layout.rect, PIVOT, layout.pixelsPerUnit);
            sprite.name = layout.name;
            sheet[sprite.name] = sprite;
        }
        return sheet;
    }
}
