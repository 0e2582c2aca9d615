/// <summary>
/// Raised when the options screen opens.
/// </summary>
public struct E_OnOptionsOpened
{
}
