using System;
using Com.LuisPedroFonseca.ProCamera2D;

/// <summary>
/// Stamps the ground: the camera shakes with the quake's preset.
/// </summary>
[Serializable]
public class DarkestMinionEarthQuakeState : DarkestMinionState
{
    public ShakePreset shakePreset;

    public override DarkestMinionStates GetState() => DarkestMinionStates.EarthQuake;

    protected override void Enter()
    {
        Events.Trigger(new E_CameraShake { shakePreset = shakePreset });
    }
}
