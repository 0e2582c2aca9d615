/*
 * Runs a list of cinematic steps in order while the player has no control, then gives control
 * back. PlayCinematic hides the camera zone, turns pause off, can show a skip button, and starts a
 * coroutine. For each step the coroutine calls RunStep, then UpdateStep every frame until
 * CheckIsDone or a skip, then EndStep. EndCinematic returns control, restores the camera zone and
 * letterbox as the flags say, calls the optional callback and raises E_CinematicEnded.
 * CinematicStepBase is the step contract: subclasses supply IsDone and may override the hooks,
 * position and gizmo.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using Sirenix.OdinInspector;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CinematicManager : SerializedMonoBehaviour
{
    public List<CinematicStepBase> cinematicStepList = new List<CinematicStepBase>();

    public bool useLetterbox = true;
    public bool restoreLetterbox = true;
    public bool skippable = true;
    public bool returnCameraZone = true;
    public bool hideChats = true;

    public bool Skipped { get; private set; }

    LetterboxController letterBox;
    IEventService eventService;

    CameraZoneController cameraZone;
    /// <summary>
    /// Fetched from GameplayDirector on first use, not in Awake.
    /// </summary>
    CameraZoneController CameraZone
    {
        get
        {
            if (cameraZone == null)
            {
                cameraZone = GameplayDirector.instance.CameraZone;
            }

            return cameraZone;
        }
    }

    System.Action onCinematicFinished;

    public bool playOnAwake;

    void Awake()
    {
        var camera = ProCamera2D.Instance.GameCamera;

        letterBox = camera.GetComponent<LetterboxController>();
        eventService = Bridavia.Core.Get<IEventService>();
    }

    /// <summary>
    /// Steps receive AwakeStep in Start, before any playOnAwake run, so each step is prepared
    /// before its RunStep.
    /// </summary>
    void Start()
    {
        foreach (var step in cinematicStepList)
            step.AwakeStep(this);

        if (playOnAwake)
            Play();
    }

    public void Play()
    {
        PlayCinematic(null);
    }

    public void PlayCinematic(System.Action onCinematicFinished)
    {
        if (skippable)
        {
            eventService.Subscribe<E_SkipCinematic>(gameObject, SkipCinematic);
            eventService.Trigger(new E_SetSkipButton() { visible = true });
        }

        CameraZone.Visible = false;
        GameplayDirector.instance.PauseDisabled = true;
        this.onCinematicFinished = onCinematicFinished;
        Events.Trigger(new E_CinematicTriggered());

        StartCoroutine(PlayingCinematic());
    }

    /// <summary>
    /// Skipping does not stop the coroutine itself. It asks for a camera exit transition and sets
    /// Skipped only once that transition ends. After that, the waiting step ends, and each
    /// remaining step still gets RunStep, UpdateStep and EndStep without being waited on.
    /// </summary>
    void SkipCinematic(E_SkipCinematic e)
    {
        eventService.Trigger(new E_CameraTransitionExit()
        {
            OnTransitionExitEnded = () => { Skipped = true; }
        });
    }

    IEnumerator PlayingCinematic()
    {
        // Reset here so a skip from an earlier run does not end this run's steps at once.
        Skipped = false;
        Hero.instance.PrepareForCinematic();

        if (hideChats)
            ChatManager.HideMessage();

        if (useLetterbox)
            letterBox.Set(true);

        for (int i = 0; i < cinematicStepList.Count; i++)
        {
            CinematicStepBase currentStep = cinematicStepList[i];

            currentStep.startTime = Time.unscaledTime; //Do this outside the coroutine
                                                       //because this iteration might finish before the
                                                       //coroutine gets a frame update to set the value

            currentStep.RunStep(this);

            yield return new WaitUntil(() =>
            {
                // Set again on every frame a step waits, so pause stays off even if something else
                // clears PauseDisabled during the cinematic.
                GameplayDirector.instance.PauseDisabled = true;
                currentStep.UpdateStep(this);
                return currentStep.CheckIsDone() || Skipped;
            });

            currentStep.EndStep(this);
        }

        EndCinematic();
    }

    void EndCinematic()
    {
        GameplayDirector.instance.PauseDisabled = false;
        // After a skip, triggers the enter transition that reopens the view closed by the exit
        // transition in SkipCinematic.
        ShowScreenIfSkipped();
        HideSkipButton();

        Hero.instance.ReturnPlayerControl();

        CameraZone.Visible = returnCameraZone;

        // The letterbox is switched off only when it was used and restoreLetterbox is set;
        // otherwise it stays on after the cinematic.
        if (useLetterbox)
            if (restoreLetterbox)
                letterBox.Deactivate();

        // The caller's callback runs before E_CinematicEnded is raised.
        onCinematicFinished?.Invoke();

        Events.Trigger(new E_CinematicEnded());
    }

    void ShowScreenIfSkipped()
    {
        if (Skipped)
            eventService.Trigger(new E_CameraTransitionEnter());
    }

    void HideSkipButton()
    {
        eventService.Trigger(new E_SetSkipButton() { visible = false });
    }

    /// <summary>
    /// Draws lines in list order between the steps that report a position, skips null steps and
    /// steps with no position, and lets each step draw its own gizmo.
    /// </summary>
    void OnDrawGizmos()
    {
        if (cinematicStepList.Count > 0)
        {
            Vector3? last;
            last = null;
            for (int i = 0; i < cinematicStepList.Count; i++)
            {
                var current = cinematicStepList[i];

                if (current == null)
                    continue;

                var currentPosition = current.GetPosition();

                if (!currentPosition.HasValue)
                    continue;

                if (last.HasValue)
                    Gizmos.DrawLine(currentPosition.Value, last.Value);

                last = currentPosition;

                current.DrawGizmo(last.Value);
            }
        }
    }
}

[Serializable]
public abstract class CinematicStepBase
{
    /// <summary>
    /// The -100 default makes elapsedTime large before the manager has started the step.
    /// </summary>
    [HideInInspector]
    public float startTime = -100;
    public bool triggerOnly = false;

    /// <summary>
    /// Seconds since the manager started this step, in unscaled time so changes to timeScale do not
    /// affect it.
    /// </summary>
    public float elapsedTime
    {
        get
        {
            return Time.unscaledTime - startTime;
        }
    }

    /// <summary>
    /// A triggerOnly step counts as done right away, so its RunStep fires and the sequence moves on
    /// without waiting for IsDone.
    /// </summary>
    public bool CheckIsDone()
    {
        return triggerOnly || IsDone();
    }

    public abstract bool IsDone();

    public virtual void DrawGizmo(Vector3 position)
    {

    }

    public virtual Vector3? GetPosition()
    {
        return null;
    }

    public virtual void AwakeStep(CinematicManager manager)
    {

    }

    public virtual void RunStep(CinematicManager manager)
    {

    }

    public virtual void UpdateStep(CinematicManager manager)
    {

    }

    public virtual void EndStep(CinematicManager manager)
    {

    }
}
