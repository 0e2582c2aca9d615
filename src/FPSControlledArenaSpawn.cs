/// <summary>
/// Spawn rule that allows arena spawning only while the FPS counter's average is at or above the
/// fpsLimit read from the zone data.
/// </summary>
public class FPSControlledArenaSpawn : IGameplayArenaSpawnBehaviour
{
    #region FIELDS
    private readonly int limit;
    #endregion
    #region PROPERTIES
    private FPSCounter FPS => Bridavia.Core.Get<FPSCounter>();
    public bool CanSpawn => FPS.Average >= limit;
    #endregion
    #region CONSTRUCTORS
    public FPSControlledArenaSpawn(ArenaZoneSpawningBehaviourData data)
    {
        limit = data.fpsLimit;
    }
    #endregion
}
