/*
 * Fills a lazy skin collection from the mod service's installed mods, leaving out every item whose
 * ownerID equals the player's ID, and tags its skins as Subscribed.
 */
using RSG;
using System;
using System.Collections.Generic;

internal class SubscribedSkinCollection : SkinLazyCollection
{
    public SubscribedSkinCollection()
    {
        ModServiceQuery = modService.QueryInstalledMods;
    }

    protected override Func<IPromise<List<CharacterModItem>>> ModServiceQuery {
        get;
        set;
    }

    protected override SkinSourceType SourceType
    {
        get
        {
            return SkinSourceType.Subscribed;
        }
    }

    protected override void FillDictionary(List<CharacterModItem> items)
    {
        // The player ID is read once per fill and compared against each item's ownerID.
        ulong playerId = modService.GetPlayerID;
        foreach (CharacterModItem item in items)
        {
            if (item.ownerID != playerId)
            {
                Add(item);
            }
        }
    }
}
