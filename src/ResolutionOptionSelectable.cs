/*
 * Rebuilds the option list from the options service's compatible resolutions. Each entry is
 * labelled with width, height and refresh rate, and stores its array index as the option's value.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResolutionOptionSelectable : OptionSelectable
{
	protected override void InitializeOptionList (List<OptionElement> elements)
	{
		elements.Clear ();
		InitializeResolutions (elements);
	}

	private void InitializeResolutions (List<OptionElement> elements)
	{
		Resolution[] resolutions = Bridavia.Core.Get<IOptionsService> ().CompatibleResolutions;
		for (int i = 0; i < resolutions.Length; i++)
		{
			Resolution res = resolutions[i];
			elements.Add (new OptionElement
			{
				text = $"{res.width} x {res.height}, {res.refreshRate}Hz ",
				intValue = i
			});
		}
	}
}
