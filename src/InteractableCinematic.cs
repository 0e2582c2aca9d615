/*
 * Lets the hero start the sibling CinematicManager's cinematic by interacting inside the area.
 * Entering or leaving sets or clears the hero's current interactable. Interacting turns off the
 * area and plays the cinematic.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

[RequireComponent(typeof(CinematicManager))]
public class InteractableCinematic : TriggerArea, IInteractable
{
    bool shake = false;
    CinematicManager cinematic;

    #region Properties
    public bool IsInteractionAvailable => true;
    #endregion
    private void Awake()
    {
        cinematic = GetComponent<CinematicManager>();
    }

    public void Interact()
    {
        Hero.instance.Interactable = null;
        // The component and the collider are both turned off, so the area cannot be offered again.
        this.enabled = false;
        GetComponent<Collider2D>().enabled = false;
        cinematic?.Play();
    }
    #region Trigger
    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        // A collider without a Hero yields null, which matches only when Hero.instance is also
        // null.
        if (collider.GetComponent<Hero>() == Hero.instance)
        {
            Hero.instance.Interactable = this;
        }
    }

    protected override void OnTriggerExitAction(Collider2D collider)
    {
        if (collider.GetComponent<Hero>() == Hero.instance)
        {
            Hero.instance.Interactable = null;
        }
    }
    #endregion
}
