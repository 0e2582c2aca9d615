using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using RSG;

/// <summary>
/// A database cache. It is a json-serialized key-value store based on a <see cref="Dictionary{TKey, TValue}"/> that can
/// contain any data that is serializable into a <see cref="string"/> representation.
/// 
/// Note that this collection only reads/writes <see cref="string"/>. We encourage you to handle your own serialization
/// and deserialization by writing converters when you Get<> or Set<>. 
/// </summary>
public class DatabaseCache
{
    private readonly Dictionary<string, string> data;

    /// <summary>
    /// Serializes the whole dictionary on every read. Values are already JSON, so Set("a", 5)
    /// stores "5" and Bytes yields {"a":"5"}.
    /// </summary>
    public byte[] Bytes => Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(this.data));

    public DatabaseCache() : this(new Dictionary<string, string>()) { }
    public DatabaseCache(Dictionary<string, string> data)
    {
        this.data = data;
    }

    /// <summary>
    /// The promise is settled before it is returned. An unparsable entry rejects with
    /// InvalidCastException. A missing entry resolves to the default unless the default is null, in
    /// which case it rejects with ArgumentException. For int, the default 0 is never null, so a
    /// missing entry resolves to 0.
    /// </summary>
    public IPromise<T> Get<T>(string id, T defaultValue = default)
    {
        Promise<T> promise = new Promise<T>();
        if (this.data.ContainsKey(id))
        {
            try
            {
                promise.Resolve(JsonConvert.DeserializeObject<T>(this.data[id]));
            }
            catch
            {
                promise.Reject(new InvalidCastException($"Entry with id '{id}' is not a {typeof(T).ToString()} value"));
            }
        }
        else if (defaultValue != null)
        {
            promise.Resolve(defaultValue);
        }
        else
        {
            promise.Reject(new ArgumentException($"Entry with id '{id}' not found in database."));
        }

        return promise;
    }

    public void Set<T>(string id, T value)
    {
        // Overwrites any existing entry, and a null value is stored as "null".
        this.data[id] = JsonConvert.SerializeObject(value);
    }

    public IPromise<bool> HasEntry(string id)
    {
        Promise<bool> promise = new Promise<bool>();
        promise.Resolve(this.data.ContainsKey(id));

        return promise;
    }

    private void SetDataKey(string key, string value)
    {
        if (!this.data.ContainsKey(key))
            this.data.Add(key, value);
        else
            this.data[key] = value;
    }

    bool IsBasicType(System.Type type)
    {
        return (
            type.Equals(typeof(int)) ||
            type.Equals(typeof(float)) ||
            type.Equals(typeof(string))
        );
    }

    /// <summary>
    /// Keys that are absent are skipped.
    /// </summary>
    public void Remove(List<string> keys)
    {
        foreach (var key in keys)
            if (this.data.ContainsKey(key))
                this.data.Remove(key);
    }

    /// <summary>
    /// Ordinal, case-sensitive substring match on raw keys.
    /// </summary>
    public List<string> FindEntriesWith(string occurrence)
    {
        List<string> keys = new List<string>();
        foreach (var item in this.data.Keys)
        {
            if (item.Contains(occurrence))
            {
                keys.Add(item);
            }
        }
        return keys;
    }
}
