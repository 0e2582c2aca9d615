/*
 * Serializable wrapper holding a list of optional progression elements.
 */
using System.Collections.Generic;


[System.Serializable]
public struct OptionalProgressionData
{
	public List<OptionalProgressionDataElement> elements;
}
