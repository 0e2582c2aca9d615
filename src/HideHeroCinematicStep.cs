/*
 * Sets the hero's visibility to the opposite of hide and finishes at once.
 */
using System;    using UnityEngine;

[Serializable]
public class HideHeroCinematicStep : CinematicStepBase {

    [SerializeField]
    private bool hide = true;

    public override bool IsDone() {
        return true;
    }

    public override void RunStep(CinematicManager manager) {
        Hero.instance.Visible = !hide;
    }
}
