/*
 * Connects the ProCamera2D extensions on this object to the game's event bus, covering screen
 * shake, room changes, fade transitions and the credits viewport tween. Components are cached in
 * Awake. Start subscribes only for the extensions that are present. Setting ActivateCameras
 * toggles every child camera, and enabling them runs Refresh. Refresh resets ProCamera2D and,
 * while time is paused, also plays the enter transition with no callbacks.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Resolved through the service locator on every access rather than cached.
    /// </summary>
    private IUIInputService UIInput { get { return Bridavia.Core.Get<IUIInputService>(); } }
    ProCamera2D proCamera;
    ProCamera2DRooms rooms;
    ProCamera2DShake shaker;
    ProCamera2DTransitionsFX transitions;

    Camera camera;

    public Camera Camera { get { return camera; } }
    public bool ActivateCameras
    {
        set
        {
            foreach(var c in GetComponentsInChildren<Camera>(true))
            {
                c.enabled = value;
            }
            if (value)
            {
                Refresh();
            }
        }
    }

    void Refresh()
    {
        proCamera.Reset();
        if (Time.timeScale == 0f)
        {
            EndTransition(new E_CameraTransitionEnter()
            {
                OnTransitionEnterEnded = null,
                OnTransitionEnterStarted = null,
            });
        }
    }

    /// <summary>
    /// Set from an exit event's blocked flag; while it is true, MakeTransition ignores further exit
    /// requests, and nothing in this class sets it back to false.
    /// </summary>
    bool transitionBlocked;

    /// <summary>
    /// Fits the orthographic size to whichever room side is relatively smaller on screen;
    /// orthographicSize is half the view height, so fitting width uses width / aspect / 2. Example:
    /// a 32-wide room with aspect 16/9 gives 32 / 1.778 / 2 = 9.
    /// </summary>
    void ResetToRoomSize()
    {
        Rect room = rooms.CurrentRoom.Dimensions;
        float ratioWidth = room.width / proCamera.ScreenSizeInWorldCoordinates.x;
        float ratioHeight = room.height / proCamera.ScreenSizeInWorldCoordinates.y;

        if (ratioWidth < ratioHeight)
        {
            camera.orthographicSize = (room.width / camera.aspect) / 2;
        }
        else
        {
            camera.orthographicSize = (room.height / 2);
        }
    }

    void Awake()
    {
        proCamera = GetComponent<ProCamera2D>();
        camera = GetComponent<Camera>();
        shaker = GetComponent<ProCamera2DShake>();
        rooms = GetComponent<ProCamera2DRooms>();
        transitions = GetComponent<ProCamera2DTransitionsFX>();
        SetPlatformImprovements();

        if (UIInput.Available)
        {
            UIInput.OnDataChanged += OnDataChanged;
        }
    }

    private void OnDestroy()
    {
        // Mirrors the guarded subscription in Awake, so the handler is removed only when the
        // service is available.
        if (UIInput.Available)
        {
            UIInput.OnDataChanged -= OnDataChanged;
        }
    }

    void OnDataChanged(UIInputDataChangeEvent e)
    {
        Refresh();
    }

    void SetPlatformImprovements()
    {
        AmplifyBloom.AmplifyBloomEffect bloom = GetComponent<AmplifyBloom.AmplifyBloomEffect>();
        if (bloom != null)
        {
            bloom.enabled = true;
        }
    }

    void Start()
    {
        ConfigureScreenShake();
        ConfigureRooms();
        ConfigureTransitions();

        Events.Subscribe<E_CameraPrepareForCredits>(gameObject, OnCredits);
    }

    void OnCredits(E_CameraPrepareForCredits e)
    {
        camera.DORect(e.target, e.timeToMove);
    }

    void ConfigureTransitions()
    {
        if (transitions != null)
        {
            Events.Subscribe<E_CameraTransitionExit>(gameObject, MakeTransition);
            Events.Subscribe<E_CameraTransitionEnter>(gameObject, EndTransition);
        }
    }

    void ConfigureRooms()
    {
        if (rooms != null)
        {
            rooms.OnStartedTransition.AddListener(OnStartedTransition);
        }
    }

    void ConfigureScreenShake()
    {
        if (shaker != null)
        {
            Events.Subscribe<E_CameraShake>(gameObject, DoCameraShake);
            // Assigned rather than added, so this replaces any earlier completion handler on the
            // shaker.
            shaker.OnShakeCompleted = TriggerShakeCompletedEvent;
        }
    }

    void OnStartedTransition(int to, int from)
    {
        // A negative room index means no room, and the event then carries an empty name instead of
        // indexing Rooms.
        var thereIsAnId = to >= 0;
        Events.Trigger(new E_CameraOnRoomEnter()
        {
            id = to,
            name = thereIsAnId ? rooms.Rooms[to].ID : ""
        });
    }

    void DoCameraShake(E_CameraShake e)
    {
        // Stopping first makes a new shake replace the running one rather than run alongside it.
        shaker.StopShaking();
        shaker.Shake(e.shakePreset);
    }

    void TriggerShakeCompletedEvent()
    {
        Events.Trigger<E_CameraShakeComplete>();
    }

    void MakeTransition(E_CameraTransitionExit e)
    {
        if (!transitionBlocked)
        {
            // The callback must be stored before TransitionExit starts so the transitions
            // component can invoke it when the exit ends.
            transitions.OnTransitionExitEnded = e.OnTransitionExitEnded;
            transitions.TransitionExit();
            transitionBlocked = e.blocked;
        }
    }

    void EndTransition(E_CameraTransitionEnter e)
    {
        // As with exit, both callbacks are set before TransitionEnter so this request's handlers
        // replace the previous ones.
        transitions.OnTransitionEnterEnded = e.OnTransitionEnterEnded;
        transitions.OnTransitionEnterStarted = e.OnTransitionEnterStarted;
        transitions.TransitionEnter();
    }
}
