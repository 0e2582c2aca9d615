/*
 * Destroys the hero's darkstone as soon as the hero enters this sub-area, using its own particle
 * prefab and the narration text of the linked DarkstoneArea.
 */
using UnityEngine;

public class DarkStoneSubarea : TriggerArea 
{
    #region Inspector Fields
    [SerializeField]
    private GameObject destroyedDarkstoneParticlesPrefab;
    [SerializeField]
    private DarkstoneArea baseArea;

    #endregion
    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        var hero = collider.GetComponent<Hero>();
        if (hero != null)
        {
            // The narration comes from baseArea, so each sub-area shares the main area's message.
            ItemUtils.DestroyDarkstone(hero, destroyedDarkstoneParticlesPrefab, baseArea.GetNarration());
        }
    }
}
