/// <summary>
/// A minion was hit to death (its corpse spawner took damage).
/// </summary>
public struct E_MinionKilled
{
}
