/*
 * Database that stores nothing. Set, RemoveKeys and Persist are ignored. FindEntriesWith finds no
 * entries, HasEntry resolves false, and Load resolves at once with the caller's default value.
 */
using System.Collections.Generic;
using RSG;

public class DummyDatabase : IDataBase
{
    public List<string> FindEntriesWith(string v)
    {
        return new List<string>();
    }

    public IPromise<bool> HasEntry(string id)
    {
        return PromiseUtils.CreateDummyPromise(false);
    }

    public IPromise<T> Load<T>(string id, T defaultValue = default)
    {
        return PromiseUtils.CreateDummyPromise(defaultValue);
    }

    public void Persist()
    {
        
    }

    public void RemoveKeys(List<string> keys)
    {
        
    }

    public void Set<T>(string id, T value)
    {

    }
}
