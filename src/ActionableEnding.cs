/*
 * Lets the hero end the game by pressing interact inside this trigger area. Entering or leaving
 * the area sets or clears the hero's current interactable, but only while the area is actionable.
 * Interact then runs the inspector event, launches the ending on the sibling EndLauncher and can
 * hide the hero.
 */
using UnityEngine;
using UnityEngine.Events;

public class ActionableEnding : TriggerArea, IInteractable
{
    [SerializeField]
    private UnityEvent onAction;

    [SerializeField]
    private bool dissapearHero;

    [SerializeField]
    private bool triggerOnce = false;

    private EndLauncher launcher;
    /// <summary>
    /// Set in Start and never changed afterwards. It gates both the enter and the exit handlers.
    /// </summary>
    private bool isActionable;

    private void Awake()
    {
        launcher = GetComponent<EndLauncher>();
    }

    private void Start()
    {
        // Start reads launcher, so an EndLauncher must be on this object. The area turns off only
        // when the ending is already unlocked and triggerOnce is set: unlocked with triggerOnce
        // gives false, and any other pair gives true.
        isActionable = !launcher.IsUnlocked || !triggerOnce;
    }

    private void OnValidate()
    {
        launcher = GetComponent<EndLauncher>();
        if(gameObject.scene.IsValid() && launcher != null)
        {
            // Renames the scene object as number_name_End from the ending enum value. Prefab
            // assets are skipped because their scene is not valid.
            gameObject.name = ((int)launcher.ending).ToString() + "_" + launcher.ending.ToString() + "_End";
        }
    }

    protected override void OnTriggerEnterAction(Collider2D collision)
    {
        if(collision.gameObject == Hero.instance.gameObject && isActionable)
        {
            Hero.instance.Interactable = this;
        }
    }

    protected override void OnTriggerExitAction(Collider2D collision)
    {
        if (collision.gameObject == Hero.instance.gameObject && isActionable)
        {
            Hero.instance.Interactable = null;
        }
    }

    public bool IsInteractionAvailable => requirementsAreMet;

    public void Interact()
    {
        // The event runs before the ending launches. The interactable is cleared afterwards so the
        // same press is not handled again.
        onAction.Invoke();
        GetComponent<EndLauncher>()?.LaunchEnding();
        Hero.instance.Interactable = null;
        if(dissapearHero)
            Hero.instance.Visible = false;
    }
}
