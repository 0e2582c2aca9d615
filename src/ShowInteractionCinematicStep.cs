/// <summary>
/// Cinematic step that raises E_ShowInteraction and finishes at once.
/// </summary>
public class ShowInteractionCinematicStep : CinematicStepBase
{
    public override bool IsDone() => true;

    public override void RunStep(CinematicManager manager)
    {
        Bridavia.Core.Get<IEventService>().Trigger<E_ShowInteraction>();
    }
}
