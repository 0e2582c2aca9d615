// Stand-in for ProCamera2D (ShakePreset): plain stand-in, a shake's settings asset; the game only
// hands presets on to its camera controller.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ShakePreset : ScriptableObject
    {
    }
}
