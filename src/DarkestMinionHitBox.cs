/*
 * Hurts the hero when a collider with a CharacterHealth parent enters this trigger, naming the
 * parent Enemy as the damage causer, then ignores contacts for half a second.
 */
using DG.Tweening;
using PlatformerPro;
using UnityEngine;

public class DarkestMinionHitBox : MonoBehaviour
{
    Enemy enemy;

    bool hit;
    private void Awake()
    {
        enemy = GetComponentInParent<Enemy>();
    }
    protected void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.GetComponentInParent<CharacterHealth>() != null)
        {
            Attack();
        }
    }

    void Attack()
    {
        if (!hit)
        {
            Hero.instance.OnHurt(this, new DamageInfoEventArgs(new DamageInfo { DamageCauser = enemy }));
            hit = true;
            // The lock lifts after 0.5 seconds; OnDisable also clears it so a re-enabled hitbox
            // starts ready.
            DOTween.Sequence().InsertCallback(.5f, () => { hit = false; });
   

        }
    }

    private void OnDisable()
    {
        hit = false; 
    }
}
