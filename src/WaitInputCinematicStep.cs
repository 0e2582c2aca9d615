/// <summary>
/// Cinematic step that raises E_WaitingInput, then stays unfinished until any input is down.
/// </summary>
public class WaitInputCinematicStep : CinematicStepBase
{
    /// <summary>
    /// Static, so the input service is fetched once, when the class is first initialized.
    /// </summary>
    private static readonly IInputService input = Bridavia.Core.Get<IInputService>();

    public override bool IsDone() => input.AnyDown;

    public override void RunStep(CinematicManager manager)
    {
        Bridavia.Core.Get<IEventService>().Trigger(new E_WaitingInput());
    }
}
