/// <summary>
/// Marks the data that tells a database where its storage lives.
/// </summary>
public interface IDatabaseMetadata
{
}
