/*
 * Counts cat deaths in a static counter that all detectors share; each detector's Start resets it
 * to zero. When the count reaches exactly four, it unlocks the KillAllCats milestone and raises a
 * narration with localized text.
 */
using UnityEngine;

public class CatKillDetector : MonoBehaviour
{
    public static int catKillCount;
    const int catsToKillAndFeelSad = 4;

    IProgressionService progression;
    IEventService events;

    void Start()
    {
        progression = Bridavia.Core.Get<IProgressionService>();
        events = Bridavia.Core.Get<IEventService>();
        catKillCount = 0;
    }

    void OnKill()
    {
        catKillCount++;
        // Only the fourth kill narrates and unlocks the milestone.
        if (catKillCount == catsToKillAndFeelSad)
        {
            var text = Bridavia.Core.Get<ILocalizationService>()
                .GetLocalizedString("narrations/killallcats");
            progression.UnlockMilestone(MilestoneTypes.KillAllCats);
            events.Trigger(new E_Narrate {text = text});
        }
    }
}
