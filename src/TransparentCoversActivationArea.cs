/*
 * Turns the tilemap covers on for any entering collider, but turns them off on exit only when the
 * exiting collider has a Hero component.
 */
using UnityEngine;

public class TransparentCoversActivationArea : TriggerArea
{
    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        TilemapManager.EnableCovers(true, false);
    }

    protected override void OnTriggerExitAction(Collider2D collider)
    {
        if (collider.GetComponent<Hero>() != null)
        {
            TilemapManager.EnableCovers(false, true);
        }
    }
}
