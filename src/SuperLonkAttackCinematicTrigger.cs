/*
 * Plays the attached cinematic when OnDamage receives damage from the SuperSword. It then turns
 * off the collider so that later hits cannot trigger it again.
 */
using UnityEngine;

[RequireComponent(typeof(CinematicManager), typeof(Collider2D))]
public class SuperLonkAttackCinematicTrigger : MonoBehaviour
{
    CinematicManager cinematic;

    void Awake()
    {
        cinematic = GetComponent<CinematicManager>();
    }

    void OnDamage(Damage damage)
    {
        if (damage.item == ItemTypes.SuperSword)
        {
            cinematic.Play();
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
