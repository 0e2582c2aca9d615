/*
 * On damage, reports the break to the parent's `PotManager`.
 */
using UnityEngine;

public class PotBraker : Braker
{
    protected override void OnDamageApplied()
    {
        transform.parent.GetComponent<PotManager>().RegisterBreak();
    }

}
