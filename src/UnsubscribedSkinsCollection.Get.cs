using RSG;

public partial class UnsubscribedSkinsCollection
{
    /// <summary>
    /// A skin already paged in is answered from the dictionary; any other is asked of the mod
    /// database by its id and kept.
    /// </summary>
    private IPromise<SkinDataInfo> Get(ulong id)
    {
        if (dictionary.ContainsKey(id))
        {
            return PromiseUtils.CreateDummyPromise(Wrap(id));
        }
        return modService.QueryModsFromDatabase(id)
            .Then(item => PromiseUtils.CreateDummyPromise(Wrap(Add(item))));
    }
}
