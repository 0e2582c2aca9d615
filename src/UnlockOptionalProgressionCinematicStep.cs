/// <summary>
/// Cinematic step that unlocks the optional progression entry with the given id and finishes at
/// once.
/// </summary>
public class UnlockOptionalProgressionCinematicStep : CinematicStepBase
{
    public string id;

    public override bool IsDone() => true;
    
    public override void RunStep(CinematicManager manager)
    {
        Bridavia.Core.Get<IOptionalProgressionService>().Unlock(id);
    }
}
