/*
 * Palette unlock keyed by a milestone: unlocked when the milestone is None or reached; Value maps
 * the milestone to its palette type through the resource service.
 */
using I2.Loc;
using UnityEngine;

public class PaletteUnlockable : IUnlockable
{
    [SerializeField]
    LocalizedString descriptionKey;
    public bool Unlocked
    {
        get
        {
            return value == MilestoneTypes.None
                || Bridavia.Core.Get<IProgressionService>().IsMilestoneUnlocked(this.value);
        }
    }

    public LocalizedString DescriptionKey { get => descriptionKey; }

    [SerializeField]
    private MilestoneTypes value;
    public int Value { get => (int)Bridavia.Core.Get<IResourceService>().GetPaletteTypeByMilestone(value); }
}
