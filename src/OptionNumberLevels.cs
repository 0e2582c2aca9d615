using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An OptionSelectable over the levels of its data, shown as 0, 1, 2... Each element's intValue is
/// its level, which is also its index.
/// </summary>
public class OptionNumberLevels : OptionSelectable
{
    [SerializeField] private OptionNumberLevelsData levelsData;

    protected override void InitializeOptionList(List<OptionElement> elements)
    {
        elements.Clear();
        for (int i = 0; i < levelsData.levels.Length; i++)
        {
            elements.Add(new OptionElement { text = i.ToString(), intValue = i });
        }
    }
}
