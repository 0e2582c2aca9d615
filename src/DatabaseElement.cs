/*
 * Loads the value for its key once, at construction, and keeps it cached. Each assignment to Data
 * writes the whole value back with Set, and persistable elements also persist the database right
 * away. Callbacks passed to OnLoaded run at once if the load has finished, otherwise when it does.
 * A failed load only logs the error and keeps the default, and queued OnLoaded callbacks then
 * never run.
 */
using System;

/// <summary>
/// Binds one key to a value in the TDataBase service, looked up from Bridavia.Core on every access.
/// </summary>
public abstract class DatabaseElement<T, TDataBase> where TDataBase : IDataBase
{

    private readonly bool persistable = false;
    
    private bool loaded = false;
    private event Action OnValueLoadedEvent;
    private readonly string key;
    private T data;

    private TDataBase Database
    {
        get
        {
            return Bridavia.Core.Get<TDataBase>();
        }
    }

    protected T Data
    {
        get
        {
            return data;
        }
        set
        {
            data = value;
            UpdateDatabase();
        }
    }

    public void UpdateDatabase()
    {
        // For elements that are not persistable, saving is left to some later Persist call.
        Database.Set(key, data);
        if (persistable)
        {
            Database.Persist();
        }
    }

    public DatabaseElement(string key, T defaultValue = default, bool persistable = false)
    {
        this.key = key;
        this.data = defaultValue;
        this.persistable = persistable;

        // This runs inside the base constructor, so derived constructor bodies run after the load
        // has been attempted.
        LoadValue(defaultValue);
    }

    public virtual DatabaseElement<T, TDataBase> OnLoaded(Action action)
    {
        if (loaded)
        {
            action();
        }
        else
        {
            OnValueLoadedEvent += action;
        }

        return this;
    }

    private void LoadValue(T defaultValue)
    {
        Database
            .Load(key, defaultValue)
            .Then(OnValueLoaded, OnException);
    }

    private void OnException(Exception e)
    {
        UnityEngine.Debug.LogError(e);
    }

    private void OnValueLoaded(T value)
    {
        data = value;
        loaded = true;
        // The event is cleared after it is invoked, so each queued callback runs at most once.
        OnValueLoadedEvent?.Invoke();
        OnValueLoadedEvent = null;
    }
}
