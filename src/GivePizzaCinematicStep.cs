/*
 * Hands the hero's pizza item to the to transform and reports done once the give's Done callback
 * fires.
 */
using UnityEngine;

public class GivePizzaCinematicStep : CinematicStepBase {

    public Transform to;

    bool given = false;

    public override bool IsDone() {
        return given;
    }

    public override void RunStep(CinematicManager manager) {
        ((CharacterItem_Pizza) Hero.instance.GetItem(ItemTypes.Pizza)).Give(to).Done(() => given = true);
    }
}
