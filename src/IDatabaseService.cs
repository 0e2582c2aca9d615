/// <summary>
/// Keys for two stored main-database settings, plus a struct carrying the screamers option.
/// </summary>
public static class MainDatabaseKeys
{
	public const string SCREAMERS_ALLOWED = "screamersAllowed";
    public const string SAVING_WARNING_VIEWED = "savingWaringViewed";
}

public struct MainDatabaseOptionsData
{
    public bool screamersAllowed;
}
