/*
 * Unlock entry for a hero skin: unlocked when no ending is required or progression reports that
 * ending unlocked; Value is the skin enum as an int.
 */
using I2.Loc;
using UnityEngine;

public class HeroSkinUnlockable : IUnlockable
{
    public bool Unlocked
    {
        get
        {
            return endingToUnlock == EndingTypes.None
                || Bridavia.Core.Get<IProgressionService>().IsEndingUnlocked(this.endingToUnlock);
        }
    }

    [SerializeField]
    LocalizedString descriptionKey;
    public LocalizedString DescriptionKey { get => descriptionKey; }

    [SerializeField]
    public EndingTypes endingToUnlock;
    [SerializeField]
    public HeroSkinTypes skin;
    public int Value { get => (int)skin; }
}
