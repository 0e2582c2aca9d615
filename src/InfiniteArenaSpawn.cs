/// <summary>
/// Spawn rule that never limits arena spawning: CanSpawn is always true.
/// </summary>
public class InfiniteArenaSpawn : IGameplayArenaSpawnBehaviour
{
    #region PROPERTIES
    public bool CanSpawn => true;
    #endregion
}
