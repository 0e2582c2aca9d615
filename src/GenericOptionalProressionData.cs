/*
 * Progression set asset that uses the shared save-backed unlock list and needs no extra
 * initialization.
 */
using UnityEngine;
using Reventure.Saving;

[CreateAssetMenu(fileName = "GenericOptionalProressionData", menuName = "Reventure/Services/Progression/GenericOptionalProressionData", order = 0)]
public class GenericOptionalProressionData : CommonOptionalProgressionData
{
    protected override void InternalOnInit()
    {
    }
}
