/*
 * A step that finishes once elapsedTime is strictly greater than delay.
 */
using System;    using UnityEngine;

public class DelayCinematicStep : CinematicStepBase {
    public float delay = 1f;

    public override bool IsDone() {
        return elapsedTime > delay;
    }

}
