/// <summary>
/// A database contract that also reports whether it is available.
/// </summary>
public interface IFreeModeDatabase : IDataBase
{
	bool Available { get; }
}
