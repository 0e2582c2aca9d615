/*
 * Opens the prototype's pause display whenever the UI input service reports the pause button as
 * pressed. The component disables itself in Awake when that service is unavailable, so Update
 * never polls it in that case.
 */
using Proto.Services;
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/Pause Activator")]
    public class PauseActivator : MonoBehaviour {
        /// <summary>
        /// Both properties look up their service from Bridavia.Core on every access.
        /// </summary>
        IUIInputService Service => Bridavia.Core.Get<IUIInputService>();
        IPrototypeService Proto => Bridavia.Core.Get<IPrototypeService>();

        void Awake() {
            enabled = Service.Available;
        }

        void Update() {
            if (Service.TryGetInput(out var input)) {
                if (input.PauseButton == PlatformerPro.ButtonState.Pressed) {
                    this.Proto.DisplayPause();
                }
            }
        }
    }
}
