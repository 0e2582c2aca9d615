/*
 * Disables one ending, the first time Activate_ runs. The massacre ending is switched off on the
 * arena service; any other ending is added to GameplayDirector's disabled endings.
 */
using DG.Tweening;
using UnityEngine;

public class DisableEnding : MonoBehaviour
{
    public EndingTypes endingType;

    bool triggered;

    void Activate_()
    {
        if (!triggered)
        {
            triggered = true;
            Disable();
        }
    }

    void Disable()
    {
        if (endingType == EndingTypes.HundredMinionsMassacre)
        {
            Bridavia.Core.Get<GameplayArenaZoneService>().EnableMassacreEnding = false;
        }
        else
        {
            GameplayDirector.instance.disabledEndings.Add(endingType);
        }
    }
}
