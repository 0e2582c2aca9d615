/*
 * Analytics service that sends nothing: both event methods ignore their input, do no work and
 * return false.
 */
using System.Collections.Generic;
using RSG;

public class DummyModProvider : IModService {
    public uint MaxItemsPerPage => 0;

    public ulong GetPlayerID => 0;

    public bool Available => true;

    public IPromise<List<CharacterModItem>> QueryAllPublishedMods() {
        return CreateGenericPromise();
    }

    public IPromise<List<CharacterModItem>> QueryInstalledMods() {
        return CreateGenericPromise();
    }

    public IPromise<List<CharacterModItem>> QueryModsFromDatabase(uint pagination) {
        return CreateGenericPromise();
    }

    public IPromise<List<CharacterModItem>> QueryModsFromDatabase(ulong[] publishedIDs) {
        return CreateGenericPromise();
    }

    public IPromise<CharacterModItem> QueryModsFromDatabase(ulong publishedID) {
        return PromiseUtils.CreateDummyPromise(new CharacterModItem());
    }

    public IPromise<List<CharacterModItem>> QueryPublishedMods(uint pagination) {
        return CreateGenericPromise();
    }

    public IPromise Subscribe(ulong ID) {
        return PromiseUtils.CreateDummyPromise();
    }

    public IPromise Unsubscribe(ulong ID) {
        return PromiseUtils.CreateDummyPromise();
    }

    public void Download(CharacterModItem item) {

    }

    /// <summary>
    /// Builds a fresh promise on every call and resolves it before returning it, so a Then attached
    /// by the caller runs at once with an empty list. Each caller gets its own list, so one caller
    /// adding to it does not affect another.
    /// </summary>
    private IPromise<List<CharacterModItem>> CreateGenericPromise() {
        Promise<List<CharacterModItem>> p = new Promise<List<CharacterModItem>>();
        p.Resolve(new List<CharacterModItem>{});
        return p;
    }
}
