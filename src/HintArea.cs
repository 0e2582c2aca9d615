/*
 * Shows a narrated hint if enough time passes before anything enters this area. The timer starts
 * at Start, when the initial cinematic ends, or never unless StartCounting is called, depending on
 * the inspector setting. The first to happen wins: if the time runs out, the hint is narrated, and
 * if a collider enters, it is skipped. Either way the object deactivates, so it acts at most once.
 */
using UnityEngine;
using I2.Loc;

public class HintArea : TriggerArea 
{
    private enum HintAreaStartingAt
    {
        Deactivated,
        OnStart,
        OnEndInitalCinematic,
    }

    #region Inspector Fields
    [SerializeField]
    private float maxTimeToDisplayHint;

    [SerializeField]
    private HintAreaStartingAt startCountingAt;

    [SerializeField]
    private LocalizedString text;
    #endregion

    #region Properties
    private Chronometer chronometer;
    #endregion

    #region Monobehaviour
    private void Awake()
    {
        // Subscribes in Awake so the cinematic event cannot be missed before Start runs.
        if (startCountingAt == HintAreaStartingAt.OnEndInitalCinematic)
            Bridavia.Core.Get<IEventService>().Subscribe<E_InitialCinematicEnded>(gameObject, OnCinematicEnded);
    }
    private void Start()
    {
        // The second argument is true only for OnStart, the one case whose counting does not wait
        // for an outside call.
        chronometer = new Chronometer(false, startCountingAt == HintAreaStartingAt.OnStart);
    }
    private void Update()
    {
        // Checked every frame against maxTimeToDisplayHint, in seconds as counted by the
        // Chronometer.
        if (chronometer.Passed(maxTimeToDisplayHint))
        {
            Bridavia.Core.Get<IEventService>().Trigger(new E_Narrate { text = text });
            gameObject.SetActive(false);
        }
    }
    #endregion

    private void OnCinematicEnded(E_InitialCinematicEnded e) 
    {
        StartCounting();
    }
    public void StartCounting()
    {
        // Before Start builds the chronometer, this call has no effect.
        chronometer?.Start();
    }

    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        // Any collider entering the area cancels the hint, hero or not.
        gameObject.SetActive(false);
    }
}
