/*
 * Option picker whose choices are the unlocked entries of an OptionUnlockableData on this object
 * or its children. Each entry becomes an element carrying its value and description key. Refresh
 * rebuilds the list in place.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(OptionUnlockableData))]
public class OptionUnlockable : OptionSelectable
{
    public void Refresh()
    {
        InitializeOptionList(this.elements);
    }

    protected override void InitializeOptionList(List<OptionElement> elements)
    {
        // Any entries authored in the inspector are discarded. Refresh leaves currentIndex and the
        // shown text as they are.
        elements.Clear();
        FillOptions(elements);
    }

    private void FillOptions(List<OptionElement> elements)
    {
        if (this != null)
        {
            OptionUnlockableData data = this.GetComponentInChildren<OptionUnlockableData>(true);

            if (data != null)
            {
                foreach (IUnlockable unlockable in data.Data)
                {
                    if (unlockable.Unlocked)
                    {
                        elements.Add(new OptionElement() { intValue = unlockable.Value, localizedText = unlockable.DescriptionKey });
                    }
                }
            }
        }
    }
}
