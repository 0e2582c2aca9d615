/// <summary>
/// Leaving an ending goes to the title once at least ten endings are unlocked; with nine or fewer
/// it follows the base ending flow.
/// </summary>
public class ArcadeModeSceneProvider : SceneProvider
{
    #region METHODS

    public override void ExitEnding()
    {
        if (progression.UnlockedEndingsCount < 10)
        {
            base.ExitEnding();
            return;
        }

        GoToTitle();
    }
    #endregion
}
