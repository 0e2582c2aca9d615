/*
 * A sword whose hits come from its BoxCollider2D trigger, which each Slash call enables for
 * slashDuration seconds. When the trigger meets an object that has a Tilemap, it sends six
 * OnDamage messages at points in two columns next to the blade. Any other collider gets a single
 * message at the sword's own position. Every Damage gets a new random ID from 0 to 100000 and
 * names the hero as its source.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Tilemaps;

public class CharacterItem_SuperSword : CharacterItem
{
    public int damageAmount = 10;
    public float slashDuration = 0.1f;

    private BoxCollider2D swordCollider;

    private Damage damage;

    protected override void Start()
    {
        base.Start();
        // The collider is fetched in Start, so Slash must not run before Start.
        swordCollider = GetComponent<BoxCollider2D>();
    }

    public void Slash() =>
        StartCoroutine(Slashing());

    private IEnumerator Slashing()
    {
        // Trigger contacts are only reported while the collider is enabled, so hits land during
        // this window.
        swordCollider.enabled = true;
        yield return new WaitForSeconds(slashDuration);
        swordCollider.enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<Tilemap>() != null)
        {
            // This base point sits a quarter unit along transform.right. The six points form two
            // columns at heights 0, 1 and 2 units up: this column and one offset by lossyScale.x
            // along transform.right. A scale of 1 puts the second column one unit ahead, and a
            // scale of -1 puts it one unit behind.
            Vector3 pos = transform.position + transform.right * 0.25f;
            damage = new Damage
            {
                ID = (int) (Random.value * 100000),
                amount = damageAmount,
                position = pos,
                item = ItemTypes.SuperSword,
                source = Hero.instance.transform,
                itemObject = this
            };

            // SendMessageUpwards reaches OnDamage on the tilemap object and its parents.
            // DontRequireReceiver keeps the call silent when no receiver exists.
            collision.SendMessageUpwards("OnDamage", damage, SendMessageOptions.DontRequireReceiver);

            // Second column, at the base height.
            damage = new Damage
            {
                ID = (int)(Random.value * 100000),
                amount = damageAmount,
                position = pos + transform.right * transform.lossyScale.x,
                item = ItemTypes.SuperSword,
                source = Hero.instance.transform,
                itemObject = this
            };

            collision.SendMessageUpwards("OnDamage", damage, SendMessageOptions.DontRequireReceiver);

            // First column, one unit up.
            damage = new Damage
            {
                ID = (int)(Random.value * 100000),
                amount = damageAmount,
                position = pos + transform.up,
                item = ItemTypes.SuperSword,
                source = Hero.instance.transform,
                itemObject = this
            };

            collision.SendMessageUpwards("OnDamage", damage, SendMessageOptions.DontRequireReceiver);

            // Second column, one unit up.
            damage = new Damage
            {
                ID = (int)(Random.value * 100000),
                amount = damageAmount,
                position = pos + transform.right * transform.lossyScale.x + transform.up,
                item = ItemTypes.SuperSword,
                source = Hero.instance.transform,
                itemObject = this
            };

            collision.SendMessageUpwards("OnDamage", damage, SendMessageOptions.DontRequireReceiver);

            // First column, two units up.
            damage = new Damage
            {
                ID = (int)(Random.value * 100000),
                amount = damageAmount,
                position = pos + transform.up * 2.0f,
                item = ItemTypes.SuperSword,
                source = Hero.instance.transform,
                itemObject = this
            };

            collision.SendMessageUpwards("OnDamage", damage, SendMessageOptions.DontRequireReceiver);


            // Second column, two units up.
            damage = new Damage
            {
                ID = (int)(Random.value * 100000),
                amount = damageAmount,
                position = pos + transform.right * transform.lossyScale.x + transform.up * 2.0f,
                item = ItemTypes.SuperSword,
                source = Hero.instance.transform,
                itemObject = this
            };

            collision.SendMessageUpwards("OnDamage", damage, SendMessageOptions.DontRequireReceiver);
        }
        else
        {

            // A collider without a Tilemap gets one hit at the sword's transform position.
            damage = new Damage
            {
                ID = (int)(Random.value * 100000),
                amount = damageAmount,
                position = transform.position,
                item = ItemTypes.SuperSword,
                source = Hero.instance.transform,
                itemObject = this
            };

            collision.SendMessageUpwards("OnDamage", damage, SendMessageOptions.DontRequireReceiver);
        }

    }
}
