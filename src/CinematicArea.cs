/*
 * Plays the sibling CinematicManager's cinematic when the hero enters the area, or when it leaves
 * if activateOnExit is set. When the cinematic finishes, it can turn off the area's collider.
 */
using UnityEngine;

[RequireComponent(typeof(CinematicManager))]
public class CinematicArea : TriggerArea
{
    /// <summary>
    /// Despite its name, this flag disables the collider only. The game object stays active.
    /// </summary>
    [SerializeField]
    private bool deactivateGameObjectOnComplete;
    [SerializeField]
    private bool activateOnExit;
    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        if(!activateOnExit)
        {
            if(collider.GetComponent<Hero>() != null)
            {
                GetComponent<CinematicManager>().PlayCinematic(OnCinematicFinished);
            }
        }
    }

    protected override void OnTriggerExitAction(Collider2D collider)
    {
        if (activateOnExit)
        {
            if (collider.GetComponent<Hero>() != null)
            {
                GetComponent<CinematicManager>().PlayCinematic(OnCinematicFinished);
            }
        }
    }

    private void OnCinematicFinished()
    {
        if(deactivateGameObjectOnComplete)
        {
            // With the collider off, the area no longer gets trigger events and cannot replay the
            // cinematic.
            GetComponent<Collider2D>().enabled = false;
        }    
    }
}
