/*
 * Asset, made from the editor's asset menu, that ties a palette type to a milestone and LUT info.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Unlockable Palette", menuName = "Reventure/Unlockable Palette")]
public class PaletteObject : ScriptableObject
{
    public PaletteTypes paletteType;
    public MilestoneTypes milestoneAssociated;
    public LutInfo lutInfo;
}
