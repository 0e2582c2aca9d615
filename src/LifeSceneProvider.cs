/// <summary>
/// Sends the player to the life scene on Enter, and back to gameplay asynchronously on Exit.
/// </summary>
public class LifeSceneProvider : ILifeSceneService
{
    public bool Available => true;

    private ISceneService Scenes => Bridavia.Core.Get<ISceneService>();

    public void Enter()
    {
        Scenes.GoTo(SceneTypes.Life);
    }

    public void Exit()
    {
        Scenes.GoToGameplayAsync();
    }
}
