/*
 * Unlocks its id on any damage, or, when withItem is set, only on damage dealt with the configured
 * item.
 */
using UnityEngine;

public class OnDamagedProgression : OptionalProgressionComponent
{
    public bool withItem;
    public ItemTypes item;

    public void OnDamage(Damage d)
    {
        Debug.Log(d.item);
        if (withItem)
        {
            if (d.item == item)
            {
                Unlock();
            }
        }
        else
        {
            Unlock();
        }
    }
}
