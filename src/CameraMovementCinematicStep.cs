/*
 * Drives a scripted camera move. On run it saves and removes the listed rooms and every current
 * ProCamera2D target, and turns off the rooms and numeric boundaries components. It then builds
 * one DOTween sequence that moves and resizes the camera through each waypoint in turn. With loop
 * on, a final leg returns to the starting position and size. With enableProCameraBehavioursOnEnd
 * on, a closing callback puts the saved rooms and targets back and re-enables both components. The
 * step is done when the sequence stops or the optional time limit passes.
 */
using System.Collections.Generic;    using Com.LuisPedroFonseca.ProCamera2D;    using DG.Tweening;    using UnityEngine;

public class CameraMovementCinematicStep : CinematicStepBase {

    [SerializeField]
    private string sequenceID = "CameraTravelling";
    
    [SerializeField]
    private float timeToFinishStep;

    [SerializeField]
    private bool enableProCameraBehavioursOnEnd = true;
    [SerializeField]
    private string[] roomsToRemove;

    [SerializeField]
    private bool loop = true;
    [SerializeField]
    private float toOrigPositionTime = 11f;
    [SerializeField]
    private Ease cameraEase = Ease.OutSine;
    [SerializeField]
    private CameraMovementWaypoint[] wayPoints;

    private Sequence sequence;

    private CameraTarget[] targetsCache;

    private ProCamera2D camera;
    private ProCamera2DNumericBoundaries boundaries;
    private ProCamera2DRooms rooms;

    private bool initialized;

    private List<Room> roomsSaved;

    public override bool IsDone() {
        return IsTimeToFinishPassed() || IsSequenceEnded();
    }

    private bool IsSequenceEnded() {
        // The initialized guard keeps this false before Run has created the sequence; after that,
        // a killed or finished sequence counts as ended.
        return initialized && (!sequence.IsActive() || !sequence.IsPlaying());
    }

    private bool IsTimeToFinishPassed() {
        // A limit of zero or less is off; with timeToFinishStep 3, the step ends on the first
        // check where elapsedTime exceeds 3, even mid-sequence.
        return timeToFinishStep > 0 && timeToFinishStep < elapsedTime;
    }

    public override void RunStep(CinematicManager manager) {
        Run();
    }

    private void Run() {

        CacheVariables();
        rooms.RefreshRoom(false);
        initialized = true;

        DisableProCameraBehaviours();

        sequence = DOTween.Sequence().SetId(sequenceID);
      
        foreach ( var wayPoint in wayPoints) {
            TweenCamera(wayPoint);
        }

        if (loop) {
            // Position and size are read here at Run, so this leg brings the camera back to where
            // the game camera was when the step started.
            TweenCamera(new CameraMovementWaypoint {
                transform = camera.GameCamera.transform,
                size = camera.GameCamera.orthographicSize,
                time = toOrigPositionTime,
                ease = cameraEase
            });
        }
        
        if (enableProCameraBehavioursOnEnd) {
            sequence.AppendCallback(EnableProCameraBehaviours);
        }
    }

    private void TweenCamera(CameraMovementWaypoint wayPoint) {
        // Append starts a new leg after the previous one, and Join runs the size tween alongside
        // the move, so both share the waypoint's time and ease.
        sequence
            .Append(camera.transform.DOMove(wayPoint.transform.position, wayPoint.time).SetEase(wayPoint.ease))
            .Join(camera.GameCamera.DOOrthoSize(wayPoint.size, wayPoint.time).SetEase(wayPoint.ease));
    }

    public override void EndStep(CinematicManager manager) {
        if (manager.Skipped) {
            // Kill(true) completes the sequence before killing it, sending the camera to its final
            // tweened state.
            sequence.Kill(true);
        }
    }

    private void CacheVariables() {
        camera = ProCamera2D.Instance;
        rooms = camera.GetComponent<ProCamera2DRooms>();
        boundaries = camera.GetComponent<ProCamera2DNumericBoundaries>();
    }

    public override void DrawGizmo(Vector3 position) {
        Gizmos.DrawIcon(position, "ProCamera2D/gizmo_icon_exclusive_free.png");
    }

    private void EnableProCameraBehaviours() {
        rooms.Rooms.AddRange(roomsSaved);
        camera.CameraTargets.AddRange(targetsCache);
        
        rooms.enabled = true;
        boundaries.enabled = true;
    }

    private void DisableProCameraBehaviours() {
        // Rooms are saved before removal because RemoveProCameraRooms takes the IDs from the saved
        // Room objects.
        SaveRooms();
        RemoveProCameraRooms();

        // The targets are copied before RemoveAllCameraTargets clears the list, so
        // EnableProCameraBehaviours can add the same targets back.
        targetsCache = new CameraTarget[camera.CameraTargets.Count];
        camera.CameraTargets.CopyTo(targetsCache);

        camera.RemoveAllCameraTargets(0);

        rooms.enabled = false;
        boundaries.enabled = false;
    }

    private void RemoveProCameraRooms() {
        foreach (var room in roomsSaved) {
            rooms.RemoveRoom(room.ID);
        }
    }

    private void SaveRooms() {
        roomsSaved = new List<Room>();
        foreach (var roomId in roomsToRemove) {
            roomsSaved.Add(rooms.GetRoom(roomId));
        }
    }
}

/// <summary>
/// One leg of the move: the transform whose position is the destination, the orthographic size to
/// reach, the duration in seconds and the ease.
/// </summary>
public class CameraMovementWaypoint {
    public Transform transform;
    public float size;
    public float time;
    public Ease ease = Ease.OutQuad;
}
