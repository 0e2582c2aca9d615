/// <summary>
/// The database that holds options; it has every IDataBase member.
/// </summary>
public interface IOptionsDatabase : IDataBase
{
}
