/*
 * Per-slot options holding a single text speed scale.
 */
using UnityEngine;



public struct SlotOptionsData
{	
	public float textSpeedScale;
}
