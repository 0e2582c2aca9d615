using System;
using System.Collections.Generic;
using RSG;
using UnityEngine;

/// <summary>
/// Keeps entries in memory only; Persist does nothing, so data is lost when the process ends.
/// </summary>
public class MemoryDatabase : IDataBase, IOptionsDatabase
{
    private readonly DatabaseCache cache = new DatabaseCache();

    public List<string> FindEntriesWith(string v)
    {
        return cache.FindEntriesWith(v);
    }

    public IPromise<bool> HasEntry(string id)
    {
        return cache.HasEntry(id);
    }

    public IPromise<T> Load<T>(string id, T defaultValue = default)
    {
        return cache.Get(id, defaultValue);
    }

    public void Persist()
    { }

    public void RemoveKeys(List<string> keys)
    {
        cache.Remove(keys);
    }

    public void Set<T>(string id, T value)
    {
        cache.Set(id, value);
    }

    /// <summary>
    /// Method used only to allow Json Serialization to serialize these types and make no problem on iOS
    /// We need this dummy code because the Json Serializer uses reflection to find the general Generic 
    /// methods called on the database. This methods are Set and Load with a generic T that truly is a
    /// primitive type (int, float, string, etc). Also, we added a SkinSourceType because is no primitive and
    /// it should be included.
    /// This method will not be compiled because is not called but will be explored by the Serializer tool.
    /// </summary>
    public void UsedOnlyForAOTCodeGeneration()
    {
        Load<float>(null);
        Load<ulong>(null);

        Set<float>(null, 0);
        Set<ulong>(null, 0);

        Set<SkinSourceType>(null, SkinSourceType.Unlockable);

        throw new InvalidOperationException("This method is used for AOT code generation only. Do not call it at runtime.");
    }
}
