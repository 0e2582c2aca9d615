/*
 * Counts hits against 10 health, ignoring hits within 0.25 s of the last counted one. When health
 * reaches zero or below on a sword hit, it loads the configured ending, but only if that ending is
 * set and was still locked when the scene started.
 */
using UnityEngine;

public class SadismDetector : MonoBehaviour
{
    public EndingTypes endingAtZeroHealth;
    int health = 10;
    bool endingLocked;
    float delayBetweenDamages = 0.25f;
    float lastHitTime;

    void Start()
    {
        endingLocked = !Bridavia.Core.Get<IProgressionService>().IsEndingUnlocked(endingAtZeroHealth);
    }

    void OnDamage(Damage damage)
    {
        if (Time.time - lastHitTime > delayBetweenDamages)
        {
            lastHitTime = Time.time;
            health--;
            // Health keeps dropping below zero, so every later counted sword hit also qualifies.
            if (health <= 0 && damage.item == ItemTypes.Sword && endingAtZeroHealth != EndingTypes.None && endingLocked)
            {
                GameplayDirector.LoadEnding(endingAtZeroHealth, 0.5f);
            }
        }
    }
}
