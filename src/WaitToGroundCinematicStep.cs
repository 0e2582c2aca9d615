/// <summary>
/// Cinematic step that finishes only once the hero's character is grounded.
/// </summary>
public class WaitToGroundCinematicStep : CinematicStepBase
{
    public override bool IsDone()
    {
        return Hero.instance.character.Grounded;
    }
}
