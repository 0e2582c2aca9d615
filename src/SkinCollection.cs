using RSG;
using System.Collections.Generic;

/// <summary>
/// One source of hero skins (built-in, created, subscribed), answered through promises since mod
/// sources load asynchronously. Skins are stored by id and handed out wrapped with the source.
/// </summary>
public abstract class SkinCollection
{
    protected readonly Dictionary<ulong, SkinData> dictionary = new Dictionary<ulong, SkinData>();

    public IPromise<SkinDataInfo> this[ulong id] => Get(id);

    public abstract IPromise<ulong> RandomID { get; }
    public abstract IPromise<int> AvailableCount { get; }
    public abstract IPromise<SkinDataInfo[]> AllAvailableSkins { get; }

    public abstract IPromise<bool> Remove(ulong id);
    public abstract IPromise Refresh();
    public abstract IPromise<SkinDataInfo> SetAsync(ulong id, IPromise<SkinDataInfo> skinRequest);

    protected abstract SkinSourceType SourceType { get; }
    protected abstract IPromise<SkinDataInfo> Get(ulong ID);
    protected abstract void Set(ulong id, IPromise<SkinDataInfo> skinRequest);

    protected SkinDataInfo Wrap(ulong ID)
    {
        return SkinCollectionUtils.Wrap(SourceType, dictionary[ID]);
    }

    protected SkinDataInfo Wrap(SkinData skin)
    {
        return SkinCollectionUtils.Wrap(SourceType, skin);
    }
}
