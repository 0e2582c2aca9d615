/*
 * Declares a menu-listed component with no members that also runs in edit mode.
 */
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/HookRenderer")]
    [ExecuteInEditMode]
    public class HookRenderer : MonoBehaviour
    {

    }
}
