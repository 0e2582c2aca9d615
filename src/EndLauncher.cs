using UnityEngine;

/// <summary>
/// Holds the ending an object launches (triggers, interactions, enemies) and launches it through
/// the GameplayDirector.
/// </summary>
public class EndLauncher : MonoBehaviour
{
    public EndingTypes ending;

    public bool IsUnlocked => Bridavia.Core.Get<IProgressionService>().IsEndingUnlocked(ending);

    public void LaunchEnding()
    {
        GameplayDirector.LoadEnding(ending);
    }
}
