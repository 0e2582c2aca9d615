/// <summary>
/// Raised when the options screen closes, after the databases are persisted.
/// </summary>
public struct E_OnOptionsClosed
{
}
