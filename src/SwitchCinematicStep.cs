/*
 * Cinematic step that flips the active state of each listed object and finishes at once.
 */
using UnityEngine;

public class SwitchCinematicStep : CinematicStepBase
{
    [SerializeField] private GameObject[] itemsToSwitch;

    public override bool IsDone() => true;

    public override void RunStep(CinematicManager manager)
    {
        foreach (GameObject m in itemsToSwitch)
        {
            m.SetActive(!m.activeSelf);
        }
    }
}
