/// <summary>
/// Resource lookup contract: palettes by milestone, LutInfo per palette, palette registration and
/// items by type.
/// </summary>
public interface IResourceService
{
    PaletteTypes GetPaletteTypeByMilestone( MilestoneTypes milestoneAssociated );
    LutInfo GetLut( PaletteTypes palette );
    void RegisterPallete( PaletteObject palette );
    CharacterItem GetItem( ItemTypes type );
}
