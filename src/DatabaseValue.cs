/*
 * Exposes a DatabaseElement's value as a Value property whose setter saves it, and lets the
 * element convert implicitly to T.
 */
using UnityEngine;

public class DatabaseValue<T, TDataBase> : DatabaseElement<T, TDataBase> where TDataBase : IDataBase
{
    public T Value 
    {
        get 
        {
            return Data;
        }
        set
        {
            Data = value;
        }
    }

    public DatabaseValue(string key, T defaultValue = default, bool persistable = false) : base(key, defaultValue, persistable)
    {

    }

    /// <summary>
    /// Returns the cached value. Converting a null DatabaseValue throws a NullReferenceException.
    /// </summary>
    public static implicit operator T(DatabaseValue<T, TDataBase> databaseValue) => databaseValue.Value;
}
