/*
 * Disables the entering collider and blocks hero input while inside; leaving the area turns input
 * back on.
 */
using UnityEngine;

public class StopPlayerTrigger : TriggerArea
{
    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        collider.enabled = false;
        Hero.instance.InputState = HeroInputState.Disabled;
    }

    protected override void OnTriggerExitAction(Collider2D collider)
    {
        Hero.instance.InputState = HeroInputState.Enabled;
    }
}
