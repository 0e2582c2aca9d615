/*
 * Reflects prototype endings as progression entries worth one each. Init rebuilds the entries from
 * the ending enum names, skipping the first name and Dragon, then copies the progression service's
 * unlocked endings into the unlocked ids. A slot's value is the length of its saved endings list,
 * capped at the number of entries.
 */
using UnityEngine;
using System.Collections.Generic;
using Reventure.Saving;

[CreateAssetMenu(fileName = "PrototypeEndingsOptionalProgression", menuName = "Reventure/Services/Progression/PrototypeEndingsOptionalProgression", order = 0)]
public class PrototypeEndingsOptionalProgression : OptionalProgressionSet
{
    protected override void OnInit()
    {
        AddIDs();
        UnlockCurrent();
    }
    
    public override void ValueFromSlot(int slot, System.Action<int> onValueRetrieved)
    {
        SaveSlotService.Load(slot, "unlockedProtoEndingsList", new List<Proto.EndingTypes>()).Then(
            (endings) =>
            {
                // Example: 6 entries and 8 saved endings give 6.
                onValueRetrieved?.Invoke(Mathf.Min(endings.Count, data.elements.Count));
            });
    }

    protected override void OnUnlocked(string id)
    {
    }

    protected override void OnPostInit()
    {
    }

    private void AddIDs()
    {
        data.elements.Clear();

        string[] typeNames = EnumUtils<Proto.EndingTypes>.AsString();
        // Starting at 1 means the first enum name never becomes an entry.
        for (int i = 1; i < typeNames.Length; i++)
        {
            if (typeNames[i] != Proto.EndingTypes.Dragon.ToString())
            {
                data.elements.Add(new OptionalProgressionDataElement { id = typeNames[i], value = 1 });
            }
        }
    }

    private void UnlockCurrent()
    {
        unlocked.Clear();

        List<Proto.EndingTypes> endings = Bridavia.Core.Get<IProgressionService>().UnlockedProtoEndings;
        for (int i = 0; i < endings.Count; i++)
        {
            // Endings without an entry, such as Dragon, still land here, but SumUnlocked ignores
            // them because they have no value in the map.
            unlocked.Add(endings[i].ToString());
        }
    }
}
