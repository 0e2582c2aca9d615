/*
 * Payload carrying the ProCamera2D shake preset to play.
 */
using Com.LuisPedroFonseca.ProCamera2D;

public struct E_CameraShake
{
    public ShakePreset shakePreset;
}
