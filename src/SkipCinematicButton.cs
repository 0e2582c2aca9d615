/*
 * A button that hides itself by switching off interactability. An event sets its visibility, and
 * clicking it raises the skip-cinematic event and then hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipCinematicButton : Button
{
    private IEventService eventService;
    private bool visible;
    public bool Visible
    {
        get => visible;
        set
        {
            // Interactability is written only when the visibility value actually changes.
            if (visible != value)
            {
                interactable = value;
                visible = value;
            }
        }
    }

    protected override void Awake()
    {  
        base.Awake();
        // Outside play mode, the service lookup and listeners are skipped, but the button is still
        // selected.
        if (Application.isPlaying)
        {
            eventService = Bridavia.Core.Get<IEventService>();
            eventService.Subscribe<E_SetSkipButton>(gameObject, ShowButton);
            onClick.AddListener(TriggerSkipCinematicEvent);
        }
        Select();
    }

    private void TriggerSkipCinematicEvent() 
    {
        eventService.Trigger<E_SkipCinematic>();
        Visible = false;
    }
    private void ShowButton(E_SetSkipButton e) => Visible = e.visible;
}
