/// <summary>
/// Sent once FTUXController knows whether this is the first play.
/// </summary>
public struct E_FTUXControllerDataRetrieved
{
}
