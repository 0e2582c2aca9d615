// Stand-in for ProCamera2D (ShakePreset): plain stand-in, a shake's settings asset; the stand-in
// shake reads only its duration.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ShakePreset : ScriptableObject
    {
        public Vector2 Strength = new Vector2(10, 10);
        public float Duration = .5f;
    }
}
