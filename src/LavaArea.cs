/*
 * Handles the hero entering lava. A lava trinket or the Princess item sends the hero through the
 * fire-trinket path to the respawn point. Without either, input is blocked and the FallIntoLava
 * ending loads with 0.5 as its second argument.
 */
using UnityEngine;

public class LavaArea : TriggerArea 
{
    #region Inspector Fields
    [SerializeField]
    private Transform trinketRespawn;
    #endregion

    #region Trigger
    protected override void OnTriggerEnterAction(Collider2D collision)
    {
        Hero hero = collision.gameObject.GetComponent<Hero>();
        if(hero != null)
        {
            if(hero.HasItem(ItemTypes.LavaTrinket) || hero.HasItem(ItemTypes.Princess))//Let Hero use Fire Trinket
            {
                hero.UseFireTrinket(trinketRespawn.position);
            }
            else
            {
                // Blocked stops the player from moving before the ending loads.
                Hero.instance.InputState = HeroInputState.Blocked;
                GameplayDirector.LoadEnding(EndingTypes.FallIntoLava, 0.5f);
            }
        }
    }
    #endregion

    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();

        // Draws a red line to the respawn point so the pairing can be seen in the editor.
        if(trinketRespawn != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, trinketRespawn.position);
        }
    }
}
