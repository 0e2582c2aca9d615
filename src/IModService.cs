/*
 * Contract for character mods whose queries return RSG promises of CharacterModItem results.
 * Results come from installed mods, a uint-indexed page of published mods, all published mods, or
 * the database by page, by one id or by several. Subscribe, Unsubscribe and Download act on single
 * mods, and MaxItemsPerPage and the player id are exposed.
 */
using RSG;
using System.Collections.Generic;

public interface IModService
{
    uint    MaxItemsPerPage { get; }
    ulong   GetPlayerID     { get; }
    bool    Available       { get; }

    IPromise<List<CharacterModItem>> QueryInstalledMods               ();
    IPromise<List<CharacterModItem>> QueryPublishedMods               ( uint page );
    IPromise<List<CharacterModItem>> QueryAllPublishedMods            ();
    IPromise<List<CharacterModItem>> QueryModsFromDatabase            ( uint page );
    IPromise<CharacterModItem      > QueryModsFromDatabase            ( ulong publishedID );
    IPromise<List<CharacterModItem>> QueryModsFromDatabase            ( ulong[] publishedIDs );
    IPromise                         Subscribe                        ( ulong ID );
    IPromise                         Unsubscribe                      ( ulong ID );

    void Download( CharacterModItem item );
}
