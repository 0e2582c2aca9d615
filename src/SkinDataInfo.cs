using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skin as the skin services hand it out: its id and the collection it comes from, over the
/// collection's data. A skin built only from id and source is a request to look one up.
/// </summary>
public class SkinDataInfo
{
    public ulong ID;
    public SkinSourceType source;
    public SkinData data;

    public string Name => data.name;
    public string Owner => data.owner;
    public CharacterModItem Item => data.item;
    public Dictionary<string, Sprite> Sprites => data.sprites.Value;
    public Observable<Dictionary<string, Sprite>> ObservableSprites => data.sprites;

    /// <summary>
    /// The super transformations' skins, which are never saved as the chosen skin.
    /// </summary>
    public bool IsSuper()
    {
        return source == SkinSourceType.Unlockable
            && (ID == (ulong)HeroSkinTypes.Super || ID == (ulong)HeroSkinTypes.SuperDark);
    }
}
