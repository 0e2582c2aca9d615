/*
 * Enables or disables every listed Behaviour when run, depending on action, and finishes at once.
 */
using System;using UnityEngine;

public class EnableComponentCinematicStep : CinematicStepBase {
    /// <summary>
    /// Undefined matches no case in RunStep, so the listed components keep their current state.
    /// </summary>
    public enum ComponentAction {
        Undefined,
        Enable,
        Disable
    }

    [SerializeField]
    private ComponentAction action;
    [SerializeField]
    private Behaviour[] componentsToToggle;

    public override bool IsDone() {
        return true;
    }

    public override void RunStep(CinematicManager manager) {
        foreach (var component in componentsToToggle) {
            switch (action) {
            case ComponentAction.Enable:
                component.enabled = true;
                break;
            case ComponentAction.Disable:
                component.enabled = false;
                break;
            }
        }
    }
}
