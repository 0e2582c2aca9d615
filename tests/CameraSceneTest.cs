/*
 * Builds the gameplay scene around a camera assembled for the test, and offers helpers that build
 * cinematics from steps. PlayScene keeps the camera object inactive until every component is
 * added, then makes the hero its target and records triggered endings. It also wires a camera zone
 * into GameplayDirector before the caller's own scene building runs. Cinematic and Step make
 * managers and steps whose private fields are set by name.
 */
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

/// <summary>
/// A run in the gameplay scene whose game camera carries ProCamera2D with its rooms, shake,
/// transitions and letterbox, driven by the CameraController, and a camera zone name on screen.
/// </summary>
public abstract class CameraSceneTest : GameplayTest
{
    protected ProCamera2D proCamera;
    protected ProCamera2DTransitionsFX transitions;
    protected ProCamera2DRooms rooms;
    protected LetterboxController letterbox;
    protected CameraZoneController zone;

    /// <summary>
    /// The scene's own "Camera" object is destroyed first, so only the built GameCamera remains.
    /// buildScene runs last, inside the gameplay build, after the camera, targets, ending recording
    /// and zone exist.
    /// </summary>
    protected void PlayScene(Action buildScene = null)
    {
        PlayGameplay(() =>
        {
            UnityEngine.Object.Destroy(GameObject.Find("Camera"));
            var camera = new GameObject("GameCamera");
            camera.SetActive(false);
            camera.AddComponent<Camera>();
            proCamera = camera.AddComponent<ProCamera2D>();
            rooms = camera.AddComponent<ProCamera2DRooms>();
            camera.AddComponent<ProCamera2DShake>();
            camera.AddComponent<ProCamera2DNumericBoundaries>();
            transitions = camera.AddComponent<ProCamera2DTransitionsFX>();
            letterbox = camera.AddComponent<LetterboxController>();
            // The letterbox range and a 0.2 s animation time are set before activation, so the
            // controller starts up with them.
            letterbox.letterboxRange = new Vector2(0, .1f);
            letterbox.animationTime = .2f;
            camera.AddComponent<CameraController>();
            camera.SetActive(true);
            proCamera.AddCameraTarget(hero.transform);
            Events.Subscribe<E_EndingTriggered>(camera, e => endings.Add(e.ending));
            zone = new GameObject("Zone").AddComponent<CameraZoneController>();
            Set(GameplayDirector.instance, "cameraZone", zone);
            buildScene?.Invoke();
        });
    }

    protected CinematicManager initial;
    protected GameObject fullBed;

    /// <summary>The initial cinematic of the scene, a long wait that any input may skip.</summary>
    protected void InitialCinematic()
    {
        // A single 60 s delay step keeps the cinematic running for the length of any test unless
        // input skips it.
        initial = Cinematic(Step<DelayCinematicStep>(("delay", 60f)));
        // Deactivated while InitialCinematicReferences is added and filled, so that component
        // starts up with fullBed, the ambient collider and triggerEndingPast already set.
        initial.gameObject.SetActive(false);
        var references = initial.gameObject.AddComponent<InitialCinematicReferences>();
        fullBed = new GameObject("FullBed");
        fullBed.SetActive(false);
        Set(references, "fullBed", fullBed);
        Set(references, "kingdomAmbient", new GameObject("Kingdom").AddComponent<BoxCollider2D>());
        Set(references, "triggerEndingPast", 2f);
        initial.gameObject.SetActive(true);
    }

    /// <summary>
    /// The manager is added while its object is inactive and receives its whole step list before
    /// activation, so it starts up with every step. Playing it is left to the caller.
    /// </summary>
    protected static CinematicManager Cinematic(params CinematicStepBase[] steps)
    {
        var cinematic = new GameObject("Cinematic");
        cinematic.SetActive(false);
        var manager = cinematic.AddComponent<CinematicManager>();
        manager.cinematicStepList.AddRange(steps);
        cinematic.SetActive(true);
        return manager;
    }

    /// <summary>
    /// Each (field, value) pair is passed to Set in the order given, onto a fresh step. For
    /// example, ("delay", 60f) fills the delay of a DelayCinematicStep.
    /// </summary>
    protected static T Step<T>(params (string field, object value)[] fields) where T : CinematicStepBase, new()
    {
        var step = new T();
        foreach (var (field, value) in fields) Set(step, field, value);
        return step;
    }
}
