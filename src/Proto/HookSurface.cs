/*
 * Declares a menu-listed component whose Start and Update do nothing.
 */
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/HookSurface")]
    public class HookSurface : MonoBehaviour {
        void Start() {
            
        }

        void Update() {
            
        }
    }
}
