/*
 * Fills a skin collection from every mod the player has published, marking its items with the
 * Created source.
 */
using RSG;
using System;
using System.Collections.Generic;

/// <summary>
/// The character mods the player published.
/// </summary>
internal class CreatedSkinCollection : SkinLazyCollection
{
    public CreatedSkinCollection()
    {
        // The query is bound to modService now, at construction.
        ModServiceQuery = modService.QueryAllPublishedMods;
    }

    protected override Func<IPromise<List<CharacterModItem>>> ModServiceQuery
    {
        get;
        set;
    }

    protected override SkinSourceType SourceType
    {
        get
        {
            return SkinSourceType.Created;
        }
    }
}
