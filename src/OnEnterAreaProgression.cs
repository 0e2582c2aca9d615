/*
 * Unlocks the configured id the first time the hero instance enters the trigger. The local flag
 * stops this area from repeating the unlock call.
 */
using UnityEngine;

public class OnEnterAreaProgression : TriggerArea
{
    public string id;

    private bool unlocked;


    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        Hero hero;

        if ((hero = collider.GetComponent<Hero>()) == Hero.instance && !unlocked)
        {
            Bridavia.Core.Get<IOptionalProgressionService>().Unlock(id);

            unlocked = true;
        }
    }
}
