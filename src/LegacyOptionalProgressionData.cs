/*
 * Mirrors two milestones of the main progression service as optional entries worth one point each.
 * On init it replaces the asset's entries with the two milestone names. After the value map is
 * built, it marks each one unlocked if the progression service already has it. An unlock made here
 * is passed back to that service as a milestone. A slot's value counts the milestones in that
 * slot's saved list that are one of the two.
 */
using System.Collections.Generic;
using UnityEngine;
using Reventure.Saving;

[CreateAssetMenu(fileName = "LegacyOptionalProgressionData", menuName = "Reventure/Services/Progression/LegacyOptionalProgressionData", order = 0)]
public class LegacyOptionalProgressionData : OptionalProgressionSet
{
    /// <summary>
    /// Keys are the enum names used as entry ids, so OnUnlocked can map an id back to its
    /// milestone.
    /// </summary>
    private readonly Dictionary<string, MilestoneTypes> stringToMilestone = new Dictionary<string, MilestoneTypes>
    {
        { MilestoneTypes.GotPrototype.ToString(), MilestoneTypes.GotPrototype },
        { MilestoneTypes.KillAllCats.ToString(), MilestoneTypes.KillAllCats }
    };

    private IProgressionService Progression => Bridavia.Core.Get<IProgressionService>();

    protected override void OnInit()
    {
        FillProgressionList();
    }

    protected override void OnPostInit()
    {
        TryUnlockMilestone(MilestoneTypes.KillAllCats);
        TryUnlockMilestone(MilestoneTypes.GotPrototype);
    }

    public override void ValueFromSlot(int slot, System.Action<int> onValueRetrieved)
    {
        int result = 0;
        // Example: a saved list holding both milestones plus one other gives 2.
        SaveSlotService.Load(slot, "unlockedMilestoneList", new List<MilestoneTypes>()).Then(
            (List<MilestoneTypes> milestones) =>
            {
                for (int i = 0; i < milestones.Count; i++)
                {
                    if (stringToMilestone.ContainsValue(milestones[i]))
                    {
                        result++;
                    }
                }

                onValueRetrieved?.Invoke(result);
            });   
    }

    protected override void OnUnlocked(string id)
    {
        Progression.UnlockMilestone(stringToMilestone[id]);
    }

    private void FillProgressionList()
    {
        // Clearing first keeps repeated Init calls from adding the same entries again, which would
        // make the dictionary Add in FillDataDictionary throw.
        data.elements.Clear();

        AddMilestone(MilestoneTypes.GotPrototype);
        AddMilestone(MilestoneTypes.KillAllCats);
    }

    private void AddMilestone(MilestoneTypes milestone)
    {
        data.elements.Add(new OptionalProgressionDataElement { id = milestone.ToString(), value = 1 });
    }

    private void TryUnlockMilestone(MilestoneTypes milestone)
    {
        if (Progression.IsMilestoneUnlocked(milestone))
        {
            // TryUnlock reaches OnUnlocked, and so UnlockMilestone, only when the id was not
            // already in the unlocked set.
            TryUnlock(milestone.ToString());
        }
    }
}
