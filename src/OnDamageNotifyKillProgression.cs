/*
 * When damaged, advances the kill progress on the parent object and switches off its own collider.
 */
using UnityEngine;

public class OnDamageNotifyKillProgression : MonoBehaviour
{
    public void OnDamage()
    {
        transform.parent.GetComponent<KillProgressionManager>().Progress();

        GetComponent<Collider2D>().enabled = false;
    }
}
