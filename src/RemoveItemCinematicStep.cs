/// <summary>
/// Cinematic step that removes the configured item from the hero's treasures and finishes at once.
/// </summary>
public class RemoveItemCinematicStep : CinematicStepBase
{
    public ItemTypes item;

    public override bool IsDone() => true;

    public override void RunStep(CinematicManager manager)
    {
    	Hero.instance.RemoveTreasure(item);
    }
}
