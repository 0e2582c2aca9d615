/*
 * Restores ProCamera2D after a scripted move. On awake it snapshots the camera's current targets
 * and looks up the listed rooms. On run it kills the tween tagged killSequenceID, adds the
 * snapshotted targets back and re-enables the rooms and numeric boundaries components. One frame
 * later, a coroutine on the manager adds the saved rooms back. The step reports done right after
 * run.
 */
using System.Collections.Generic;using Com.LuisPedroFonseca.ProCamera2D;using DG.Tweening;using UnityEngine;

public class EnableCameraBehavioursCinematicStep : CinematicStepBase {

    [SerializeField]
    private string killSequenceID = "CameraTravelling";

    [SerializeField]
    private string[] roomsToActivateAfterEnable;

    private CameraTarget[] targetsCache;

    private ProCamera2D camera;
    private ProCamera2DNumericBoundaries boundaries;
    private ProCamera2DRooms rooms;

    private List<Room> roomsSaved;

    public override void AwakeStep(CinematicManager manager) {
        CacheVariables();
    }

    public override bool IsDone() {
        return true;
    }

    public override void RunStep(CinematicManager manager) {
        EnableProCameraBehaviours(manager);
    }

    private void EnableProCameraBehaviours(CinematicManager manager) {
        DOTween.Kill(killSequenceID);

        // The targets added here are those present at AwakeStep, not at RunStep.
        camera.CameraTargets.AddRange(targetsCache);

        rooms.enabled = true;
        boundaries.enabled = true;

        manager.StartCoroutine(ActivateRooms());
    }

    private System.Collections.IEnumerator ActivateRooms() {
        yield return null;
        rooms.Rooms.AddRange(roomsSaved);
    }

    private void CacheVariables() {
        camera = ProCamera2D.Instance;

        targetsCache = new CameraTarget[camera.CameraTargets.Count];
        camera.CameraTargets.CopyTo(targetsCache);

        rooms = camera.GetComponent<ProCamera2DRooms>();
        boundaries = camera.GetComponent<ProCamera2DNumericBoundaries>();

        SaveRooms();
    }

    private void SaveRooms() {
        roomsSaved = new List<Room>();
        foreach (var roomId in roomsToActivateAfterEnable) {
            roomsSaved.Add(rooms.GetRoom(roomId));
        }
    }
}
