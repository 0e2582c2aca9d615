// Stand-in for ProCamera2D's numeric boundaries extension: plain stand-in, a component the game
// switches on and off; the camera is not clamped.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
    }
}
