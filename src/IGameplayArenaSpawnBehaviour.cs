/// <summary>
/// Contract exposing whether an arena spawner may spawn.
/// </summary>
public interface IGameplayArenaSpawnBehaviour
{
    bool CanSpawn { get; }
}
