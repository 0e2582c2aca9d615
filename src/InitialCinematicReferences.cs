/*
 * Drives the opening cinematic. When E_TriggerInitialCinematic arrives, it turns off the kingdom
 * ambient collider, shows the full bed, narrates the intro text, plays the attached
 * CinematicManager and arms a timer that loads the TakeTheDayOff ending. At Start the component
 * stays enabled only if the session reports the intro text for the last run's ending as read.
 * While it is enabled, any input after timeBeforeSkip seconds skips the cinematic. Reaching
 * E_WaitingInput, skipping, or failing the Start check all go through DisableComponent, which
 * kills the ending timer, drops the cached services and stops Update.
 */
using DG.Tweening;
using UnityEngine;

public class InitialCinematicReferences : MonoBehaviour
{
    /// <summary>
    /// 5 * 60 gives 300 seconds, so the ending loads five minutes after the cinematic starts unless
    /// the counter is cancelled first.
    /// </summary>
    [SerializeField] private float triggerEndingPast = 5 * 60f;
    [SerializeField] private Collider2D kingdomAmbient;
    [SerializeField] private GameObject fullBed;

    public float timeBeforeSkip = 0.3f;

    ISessionService session;
    IEventService events;
    IInputService input;

    private bool isDisplayed;
    private string optionAxis;
    private CinematicManager initialCinematic;

    private Sequence triggerEndingSequence;

    private Chronometer chronometer;

    private void Awake()
    { 
        input = Bridavia.Core.Get<IInputService>();
        session = Bridavia.Core.Get<ISessionService>();
        events = Bridavia.Core.Get<IEventService>();
        initialCinematic = GetComponent<CinematicManager>();
        events.Subscribe<E_TriggerInitialCinematic>(gameObject, triggerCinematic);
        chronometer = new Chronometer(false, true);
    }

    void triggerCinematic(E_TriggerInitialCinematic obj)
    {
        kingdomAmbient.enabled = false;
        fullBed.SetActive(true);
        NarrateCinematicText();

        initialCinematic.PlayCinematic(() => Events.Trigger(new E_InitialCinematicEnded()));
        // The callback fires once, at triggerEndingPast seconds. The sequence is stored so that
        // CancelEndingCounter and OnDestroy can kill it before it fires.
        triggerEndingSequence = DOTween.Sequence().InsertCallback(triggerEndingPast, () =>
        {
            GameplayDirector.LoadEnding(EndingTypes.TakeTheDayOff, 0.5f);
        });
    }

    /// <summary>
    /// The intro text that the last run's ending leaves is read from here on. The session is
    /// fetched again, as turning the component off drops it.
    /// </summary>
    void NarrateCinematicText()
    {
        ISessionService session = Bridavia.Core.Get<ISessionService>();
        Events.Trigger(new E_Narrate { text = session.GetCinematicText() });
        session.SetCinematicTextReaded(Bridavia.Core.Get<IProgressionService>().EndingUnlockedInLastRun.endingType);
    }

    private void OnDestroy()
    {
        triggerEndingSequence?.Kill();
    }

    void Start()
    {
        EnableSkippingIfInitialTextIsDisplayed();
    }

    private void EnableSkippingIfInitialTextIsDisplayed()
    {
        // The read check is keyed on the ending unlocked in the last run, the same key
        // NarrateCinematicText marks as read.
        EndingTypes endingTypes = Bridavia.Core.Get<IProgressionService>().EndingUnlockedInLastRun.endingType;
        
        if (session.IsInitialTextReaded(endingTypes))
        {
            events.Subscribe<E_WaitingInput>(gameObject, OnWaitingInput);
        }
        else
        {
            DisableComponent();
        }
    }

    private void Update()
    {
        // Input is ignored until timeBeforeSkip seconds have passed on the chronometer.
        if (chronometer.Passed(timeBeforeSkip) && input.AnyDown)
        {
            events.Trigger<E_SkipCinematic>();
            DisableComponent();
        }
    }

    void OnWaitingInput(E_WaitingInput e)
    {
        DisableComponent();
    }

    void DisableComponent()
    {
        CancelEndingCounter();
        // After this, session and events are null, so anything that runs later must fetch services
        // from Bridavia.Core again.
        session = null;
        events = null;
        enabled = false;
    }
    
    public void CancelEndingCounter()
    {
        triggerEndingSequence.Kill();
        triggerEndingSequence = null;
    }
}
