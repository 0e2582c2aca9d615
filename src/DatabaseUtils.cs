public static class DatabaseUtils
{
    private static readonly string IdFormat = "db_{0}";

    /// <summary>
    /// Services are resolved on each use, so the databases registered last are the ones persisted.
    /// </summary>
    private static IDataBase dataBase => Bridavia.Core.Get<IDataBase>();
    private static IOptionsDatabase optionsDataBase => Bridavia.Core.Get<IOptionsDatabase>();

    /// <summary>
    /// "coins" becomes "db_coins".
    /// </summary>
    public static string GetDbId(string id)
    {
        return string.Format(IdFormat, id);
    }

    public static void PersistAllDatabases()
    {
        dataBase.Persist();
        optionsDataBase.Persist();
    }
}
