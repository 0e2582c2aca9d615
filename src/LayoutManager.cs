using System.Collections.Generic;

/// <summary>
/// Builds the layout data of each key once, on first request, and keeps it.
/// </summary>
public abstract class LayoutManager<TKey, TData>
{
    private readonly Dictionary<TKey, TData> layouts = new Dictionary<TKey, TData>();

    public TData this[TKey key]
    {
        get
        {
            if (!layouts.TryGetValue(key, out TData data))
                layouts[key] = data = GenerateData(key);
            return data;
        }
    }

    protected abstract TData GenerateData(TKey key);
}
