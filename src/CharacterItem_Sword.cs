/*
 * A sword that builds one Damage on each use and sends it by SendMessage to colliders that enter
 * its trigger.
 */
using UnityEngine;

public class CharacterItem_Sword : CharacterItem
{
    public Transform damagePoint;
    private Damage damage;

    protected override void OnUse(object data)
    {
        damage = new Damage
        {
            ID = (int)(Random.value * 100000),
            amount = 1,
            position = damagePoint.transform.position,
            item = ItemTypes.Sword,
            source = owner.transform,
            itemObject = this,
        };
    }

    /// <summary>
    /// damage is null until the first OnUse. Contacts send the Damage built by the latest use, with
    /// the damagePoint position recorded at that moment.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) =>
        collision.SendMessage("OnDamage", damage, SendMessageOptions.DontRequireReceiver);
}
