/*
 * A base for objects the hero can take over. Entering the trigger registers the object as the
 * hero's interactable, and Interact toggles control. GetControl disables the collider, waits for
 * the subclass's entry promise, switches the hero to automatic input and only then sets InUse.
 * While InUse is set, Update turns manual left/right presses into single calls and exits on
 * action, run or jump. ReturnControl clears InUse at once and restores the collider and hero
 * control after the exit promise.
 */
using PlatformerPro;
using UnityEngine;

using RSG;

public abstract class Pilotable : MonoBehaviour, IInteractable
{
    public bool InUse { get; protected set; }

    /// <summary>
    /// This holds the previous digital axis value, so each left or right press fires once rather
    /// than every frame.
    /// </summary>
    int previousHorizontalAxis = 0;
    PlatformerPro.Input input;
    new Collider2D collider = null;
    float openTime;

    public abstract bool IsInteractionAvailable { get; }

    protected abstract IPromise BeforeReturnControl();
    protected abstract void AfterReturnControl();

    protected abstract IPromise BeforeGetControl();
    protected abstract void AfterGetControl();

    protected abstract void OnLeftPressed();
    protected abstract void OnRightPressed();

    protected virtual void Awake()
    {
        collider = GetComponent<Collider2D>();
    }

    protected virtual void Start()
    {
        input = Hero.instance.manualInput;
    }

    private void Update()
    {
        // Input is ignored for 0.15 seconds after GetControl starts.
        if (InUse && Time.time - openTime > .15f)
        {
            if (input.HorizontalAxisDigital == 1 && previousHorizontalAxis != 1)
            {
                OnRightPressed();
            }
            if (input.HorizontalAxisDigital == -1 && previousHorizontalAxis != -1)
            {
                OnLeftPressed();
            }
            previousHorizontalAxis = input.HorizontalAxisDigital;

            if (input.ActionButton == ButtonState.Pressed || input.RunButton == ButtonState.Pressed || input.JumpButton == ButtonState.Pressed)
            {
                ReturnControl();
            }
        }
    }

    public virtual void Interact()
    {
        BaseInteraction();
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject == Hero.instance.gameObject)
        {
            Hero.instance.Interactable = this;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == Hero.instance.gameObject)
        {
            Hero.instance.Interactable = null;
        }
    }

    private void BaseInteraction()
    {
        if (InUse)
        {
            ReturnControl();
        }
        else
        {
            GetControl();
        }
    }

    protected void ReturnControl()
    {
        // Clearing InUse before the promise stops Update from handling input during the exit
        // transition.
        InUse = false;
        BeforeReturnControl().Done(() =>
        {
            collider.enabled = true;
            Hero.instance.ReturnPlayerControl();
            AfterReturnControl();
        });
    }

    protected void GetControl()
    {
        openTime = Time.time;
        collider.enabled = false;
        BeforeGetControl().Done(() =>
        {
            Hero.instance.EnableAutomaticInput();
            // InUse is set only after the entry promise resolves, so input handling waits for the
            // transition.
            InUse = true;
            AfterGetControl();
        });
    }

    /// <summary>
    /// The promise is already resolved, for subclasses with no transition, so the Done callback
    /// runs without waiting.
    /// </summary>
    protected Promise GetDummyPromise()
    {
        var dummyPromise = new Promise();
        dummyPromise.Resolve();
        return dummyPromise;
    }
}
