using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RSG;
using UnityEngine;

/// <summary>
/// A database serves as full in-memory copy of your persistent data which should 
/// be available like a service anywhere in the game.
/// Getting an entry is asynchronous, while setting on is synchronous.
/// </summary>
public abstract class AbstractDatabase<TMetadata> : IDataBase, IOptionsDatabase where TMetadata : IDatabaseMetadata
{
    protected readonly TMetadata metadata;
    private readonly DatabaseCache cache;

    private bool usesOverlay;
    /// <summary>
    /// Set raises this flag and Save clears it. Persist does nothing while it is clear.
    /// </summary>
    private bool dirty;

    protected abstract Dictionary<string, string> Load();
    protected abstract void SaveBytes(byte[] data);
    /// <summary>
    /// Stored raw via SetCacheOnly, so this key has no db_ prefix.
    /// </summary>
    readonly string versionKey = "db_gameversion";

    public AbstractDatabase(TMetadata metadata, bool usesOverlay = false)
    {
        this.metadata = metadata;
        this.usesOverlay = usesOverlay;

        // This runs from the base constructor, before any derived constructor body, so overrides
        // cannot rely on fields set there.
        OnPreLoad();
        this.cache = new DatabaseCache(Load());

        // The version goes into the cache without setting dirty, so it is written only with the
        // next save.
        SetCacheOnly(versionKey, Application.version);
    }
    /// <summary>
    /// Return a promise which contains the entry with the given id and default value parameters if any
    /// </summary>
    /// <param name="id"></param>
    public IPromise<T> Load<T>(string id, T defaultValue = default)
    {
        // Ids get the db_ prefix, so "coins" is stored as "db_coins".
        return this.cache.Get<T>(DatabaseUtils.GetDbId(id), defaultValue);
    }

    /// <summary>
    /// Matches raw stored keys, which include the db_ prefix.
    /// </summary>
    public List<string> FindEntriesWith(string v) => this.cache.FindEntriesWith(v);

    /// <summary>
    /// Returns a boolean promise to know if the entry with the given id exists in the database
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public IPromise<bool> HasEntry(string id)
    {
        return this.cache.HasEntry(DatabaseUtils.GetDbId(id));
    }

    /// <summary>
    /// Keys are used raw, with no prefix added, so keys from FindEntriesWith fit directly. They are
    /// written to storage at once, bypassing the overlay and leaving dirty unchanged.
    /// </summary>
    public void RemoveKeys(List<string> keys)
    {
        this.cache.Remove(keys);
        SaveBytes(this.cache.Bytes);
    }

    /// <summary>
    /// Writes a new entry to the pending cache and sets the 'dirty' flag if needed.
    /// The values of this cache are saved during save/quit.
    /// </summary>
    /// <param name="id">The id of the entry</param>
    public void Set<T>(string id, T value)
    {
        // The change stays in memory until Persist.
        this.cache.Set(DatabaseUtils.GetDbId(id), value);
        this.dirty = true;
    }

    /// <summary>
    /// Save the database.
    /// ATTENTION: This may not be called synchronously.
    /// </summary>
    public virtual void Persist()
    {
        if (this.dirty)
        {
            // With the overlay, the save is handed to SaveInProgressController, and dirty stays
            // set until Save runs.
            if (usesOverlay)
                SaveInProgressController.DisplaySaveInProgress(Save);
            else
            {
                Save();
            }
        }
    }

    private void Save()
    {
        SaveBytes(this.cache.Bytes);
        // dirty clears only after SaveBytes returns, so a throwing save leaves the data marked
        // dirty.
        this.dirty = false;
    }

    protected void SetCacheOnly(string key, string value)
    {
        this.cache.Set(key, value);
    }

    /// <summary>
    /// Override this method to infuse some behaviour right before loading the database
    /// </summary>
    protected virtual void OnPreLoad()
    {
    }


    /// <summary>
    /// This method only exists to ensure the AOT generation of generic serialization methods used outisde IL2CPP.
    /// It should never be called.
    /// </summary>
    public void UsedOnlyForAOTCodeGeneration()
    {
        // Template types
        this.Load<float>(null, 0f);
        this.Load<ulong>(null, 0ul);
        this.Load<SkinSourceType>(null, SkinSourceType.Unlockable);
        this.Load<OptionData>(null, new OptionData());
        this.Load<BuildModeRequirement.ModeTags>(null, BuildModeRequirement.ModeTags.ArcadeMode);

        this.Set<float>(null, 0f);
        this.Set<ulong>(null, 0ul);
        this.Set<SkinSourceType>(null, SkinSourceType.Unlockable);
        this.Set<OptionData>(null, new OptionData());
        this.Set<BuildModeRequirement.ModeTags>(null, BuildModeRequirement.ModeTags.ArcadeMode);
        throw new InvalidOperationException("This method is used for AOT code generation only. Do not call it at runtime.");
    }
}
