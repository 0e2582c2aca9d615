/*
 * A step that calls Prepare on the configured camera ending path and finishes at once.
 */
using System;    using UnityEngine;

[System.Serializable]
public class EndCinematicStep : CinematicStepBase {

    public CameraEndingPath cameraEndingPath;

    public override bool IsDone() {
        return true;
    }

    public override void RunStep(CinematicManager manager) {
        cameraEndingPath.Prepare();
    }
}
