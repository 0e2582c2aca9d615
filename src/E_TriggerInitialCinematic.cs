/// <summary>
/// Starts the opening cinematic of a run that does not respawn.
/// </summary>
public struct E_TriggerInitialCinematic
{
}
