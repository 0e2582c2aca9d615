/*
 * Opens the sibling NarrationOptionLauncher's options when the hero enters. It then deactivates
 * its own object so they open only once.
 */
using UnityEngine;

[RequireComponent(typeof(NarrationOptionLauncher))]
public class OptionNarrationArea : TriggerArea
{
    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        if (collider.GetComponent<Hero>() != null)
        {
            GetComponent<NarrationOptionLauncher>().TriggerOptions();
            gameObject.SetActive(false);
        }
    }
}
