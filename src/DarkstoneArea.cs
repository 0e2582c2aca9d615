/*
 * Destroys the hero's darkstone when the hero leaves this area. If the hero is launched at that
 * moment, the destruction waits until the launch ends.
 */
using UnityEngine;
using I2.Loc;

public class DarkstoneArea : TriggerArea {
    [SerializeField] GameObject destroyedDarkstoneParticlesPrefab;
    [SerializeField] LocalizedString messageKey;
    protected override void OnTriggerExitAction(Collider2D collider) {
        Hero hero = collider.GetComponent<Hero>();
        if (hero != null && !hero.Launched)
        {
            ItemUtils.DestroyDarkstone(hero, destroyedDarkstoneParticlesPrefab, messageKey);
        }
        else if(hero != null && hero.Launched)
        {
            // Delays destruction until the launch finishes.
            hero.AddOnLaunchableEndCallback(DestroyDarkstone);
        }
    }

    void DestroyDarkstone()
    {
        ItemUtils.DestroyDarkstone(Hero.instance, destroyedDarkstoneParticlesPrefab, messageKey);
        // Unregisters itself so the callback runs at most once for each registration.
        Hero.instance.RemoveOnLaunchableEndCallback(DestroyDarkstone);
    }

    public string GetNarration()
    {
        // The localized message is converted to a string, in the current language.
        return messageKey;
    }
}
