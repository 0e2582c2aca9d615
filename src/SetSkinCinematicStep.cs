/// <summary>
/// Cinematic step that sets the hero skin through the skins service, refreshes it, and finishes at
/// once.
/// </summary>
public class SetSkinCinematicStep : CinematicStepBase
{
    private IHeroSkinsService Skins => Bridavia.Core.Get<IHeroSkinsService>();

    public HeroSkinTypes skin;

    public override bool IsDone() => true;

    public override void RunStep(CinematicManager manager)
    {
    	Skins.Set(skin);
    	Skins.Refresh();
    }
}
