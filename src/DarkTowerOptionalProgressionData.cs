/*
 * Progression set asset that keeps its unlocks in the shared saved id list and adds no init step
 * of its own.
 */
using UnityEngine;
using Reventure.Saving;

[CreateAssetMenu(fileName = "DarkTowerOptionalProgressionData", menuName = "Reventure/Services/Progression/DarkTowerOptionalProgressionData", order = 0)]
public class DarkTowerOptionalProgressionData : CommonOptionalProgressionData
{
    private IProgressionService progression => Bridavia.Core.Get<IProgressionService>();
    
    protected override void InternalOnInit()
    {
    }
}
