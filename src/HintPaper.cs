/*
 * A hint the hero can interact with while inside its trigger. Entering makes it the hero's
 * interactable, and leaving clears that only if it is still the current one. Interacting records
 * the hint by its id, raises a hint-picked event and has the hero pick it up. Once picked it
 * deactivates and unparents itself.
 */
using UnityEngine;

public class HintPaper : MonoBehaviour, IInteractable, IPickable
{
    private int id;
    private void Awake()
    {
        // The id is read in Awake, before OnItemPicked unparents the object and changes its
        // sibling index.
        id = transform.GetSiblingIndex();
    }

    public bool IsInteractionAvailable
    {
        get { return true; }
    }

    public Transform Transform
    {
        get { return transform; }
    }

    public ItemTypes ItemToDisplay
    {
        get { return ItemTypes.Hint; }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        var hero = collision.GetComponent<Hero>();

        if (hero != null)
        {
            hero.Interactable = this;
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        var hero = collision.GetComponent<Hero>();

        if (hero != null)
        {
            if (hero.Interactable == this)
            {
                hero.Interactable = null;
            }
        }
    }

    public void Interact()
    {
        Bridavia.Core.Get<IProgressionService>().CollectHint(id);
        Bridavia.Core.Get<IEventService>().Trigger(new E_HintPicked());
        Hero.instance.Pick(this);
    }

    public void OnItemPicked()
    {
        gameObject.SetActive(false);
        transform.SetParent(null);
    }

    public void OnAnimationEnded()
    {
    }
}
