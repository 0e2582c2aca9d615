/*
 * Wraps another cinematic step behind a set of trigger requirements, checked once when the step is
 * awakened. If all are satisfied, awake, run, update and end calls pass through to the wrapped
 * step, and its completion is reported. Otherwise those calls are skipped and the step reports
 * done at once.
 */
using System;    using UnityEngine;

[SerializeField]
public class ConditionalCinematicStep : CinematicStepBase {

    public ITriggerRequirement[] requirements;
    public CinematicStepBase cinematicStep;

    private bool passToNextStep;

    public override bool IsDone() {
        return cinematicStep.IsDone() || passToNextStep;
    }

    public override void AwakeStep(CinematicManager manager) {
        // passToNextStep is set only here, so later changes to the requirements do not affect this
        // run.
        passToNextStep = !TriggerRequirementUtils.AllRestrictionsSatisfied(requirements);
        if (passToNextStep)
            return;

        cinematicStep.AwakeStep(manager);
    }

    public override void RunStep(CinematicManager manager) {
        if (passToNextStep)
            return;

        // The wrapped step's own clock starts with this one, for the steps that time themselves.
        cinematicStep.startTime = startTime;
        cinematicStep.RunStep(manager);
    }

    public override void UpdateStep(CinematicManager manager) {
        if (passToNextStep)
            return;

        cinematicStep.UpdateStep(manager);
    }

    public override void EndStep(CinematicManager manager) {
        if (passToNextStep)
            return;

        cinematicStep.EndStep(manager);
    }

    public override void DrawGizmo(Vector3 position) {
        cinematicStep.DrawGizmo(position);
    }

    public override Vector3? GetPosition() {
        return cinematicStep.GetPosition();
    }
}
