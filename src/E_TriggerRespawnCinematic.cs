/// <summary>
/// Holds no data; code can tell it apart only by type.
/// </summary>
public struct E_TriggerRespawnCinematic
{
}
