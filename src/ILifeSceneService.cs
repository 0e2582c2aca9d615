/// <summary>
/// Contract for entering and leaving a life scene, with an availability flag.
/// </summary>
public interface ILifeSceneService
{
    bool Available { get; }
    
    void Enter();
    void Exit();
}
