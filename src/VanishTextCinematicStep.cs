/// <summary>
/// Cinematic step that raises E_VanishNarration and finishes at once.
/// </summary>
public class VanishTextCinematicStep : CinematicStepBase
{
    public override bool IsDone() => true;

    public override void RunStep(CinematicManager manager)
    {
        Bridavia.Core.Get<IEventService>().Trigger(new E_VanishNarration());
    }
}
