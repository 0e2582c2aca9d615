/*
 * A PlatformerPro input source driven by one field instead of a device. Code sets currentKey, and
 * every axis and button getter derives its value from it. Only one key can be active, so there is
 * no diagonal movement and no jumping while moving. The alternate axes and the pause button return
 * fixed neutral or Released values whatever currentKey holds.
 */
using System;
using UnityEngine;

namespace PlatformerPro {
    public class AutomaticInput : Input {
        /// <summary>
        /// The single simulated key. Other code drives the character by assigning it, for example
        /// Right to walk right. None leaves every axis at 0 and every button Released.
        /// </summary>
        public AutomaticInputKey currentKey;

        public override float HorizontalAxis {
            get {
                // Right gives 1, Left gives -1 and any other key gives 0; there are no values in
                // between.
                return currentKey == AutomaticInputKey.Right ? 1 :
                       currentKey == AutomaticInputKey.Left ? -1 :
                       0;
            }
        }

        /// <summary>
        /// The same mapping as HorizontalAxis, returned as an int.
        /// </summary>
        public override int HorizontalAxisDigital {
            get {
                return currentKey == AutomaticInputKey.Right ? 1 :
                       currentKey == AutomaticInputKey.Left ? -1 :
                       0;
            }
        }

        public override ButtonState HorizontalAxisState {
            get {
                // Left and Right both report Held, so this state shows that the axis is in use but
                // not which way; read the axis value for direction.
                return currentKey == AutomaticInputKey.Right ? ButtonState.Held :
                       currentKey == AutomaticInputKey.Left ? ButtonState.Held :
                       ButtonState.Released;
            }
        }

        public override float VerticalAxis {
            get {
                // Up gives 1 and Down gives -1, mirroring the horizontal mapping.
                return currentKey == AutomaticInputKey.Up ? 1 :
                       currentKey == AutomaticInputKey.Down ? -1 :
                       0;
            }
        }

        public override int VerticalAxisDigital {
            get {
                return currentKey == AutomaticInputKey.Up ? 1 :
                       currentKey == AutomaticInputKey.Down ? -1 :
                       0;
            }
        }

        public override ButtonState VerticalAxisState {
            get {
                // Held for either Up or Down, Released otherwise.
                return currentKey == AutomaticInputKey.Up ? ButtonState.Held :
                       currentKey == AutomaticInputKey.Down ? ButtonState.Held :
                       ButtonState.Released;
            }
        }

        public override float AltHorizontalAxis {
            get {
                // The alternate axes are not driven by currentKey and stay at rest.
                return 0;
            }
        }

        public override int AltHorizontalAxisDigital {
            get {
                return 0;
            }
        }

        public override ButtonState AltHorizontalAxisState {
            get {
                return ButtonState.Released;
            }
        }

        public override float AltVerticalAxis {
            get {
                return 0;
            }
        }

        public override int AltVerticalAxisDigital {
            get {
                return 0;
            }
        }

        public override ButtonState AltVerticalAxisState {
            get {
                return ButtonState.Released;
            }
        }

        /// <summary>
        /// Jump reports Pressed for as long as the key stays Jump, not only on the first frame.
        /// </summary>
        public override ButtonState JumpButton {
            get {
                return currentKey == AutomaticInputKey.Jump ? ButtonState.Pressed : ButtonState.Released;
            }

        }

        public override ButtonState ActionButton {
            get {
                // Action and Run report Held rather than Pressed, unlike JumpButton.
                return currentKey == AutomaticInputKey.Action ? ButtonState.Held : ButtonState.Released;
            }
        }

        public override ButtonState RunButton {
            get {
                return currentKey == AutomaticInputKey.Run ? ButtonState.Held : ButtonState.Released;
            }
        }

        public override PlatformerPro.ButtonState PauseButton {
            get {
                return ButtonState.Released;
            }
        }

        public override bool AnyKey {
            get {
                // True for any key other than None.
                return currentKey != AutomaticInputKey.None;
            }
        }

        public void ForceButtonState(AutomaticInputKey key, ButtonState state) {
            throw new NotImplementedException();
        }

        public override void ForceButtonState(int index, ButtonState state) {
            ForceButtonState((AutomaticInputKey) index, state);
        }

        public override ButtonState GetActionButtonState(int buttonIndex) {
            // buttonIndex is ignored: every index returns the single simulated Action button.
            return ActionButton;
        }

        public override string GetAxisForType(KeyType type) {
            throw new System.NotImplementedException();
        }

        public override KeyCode GetKeyForType(KeyType type, int keyNumber) {
            throw new System.NotImplementedException();
        }

        public override bool LoadInputData(string dataName) {
            throw new System.NotImplementedException();
        }

        public override void LoadInputData(StandardInputData data) {
            throw new System.NotImplementedException();
        }

        public override bool SaveInputData() {
            throw new System.NotImplementedException();
        }

        public override bool SetAxis(KeyType type, string axis, bool reverseAxis) {
            throw new System.NotImplementedException();
        }

        public override bool SetKey(KeyType type, KeyCode keyCode) {
            throw new System.NotImplementedException();
        }

        public override bool SetKey(KeyType type, KeyCode keyCode, int keyNumber) {
            throw new System.NotImplementedException();
        }

    }
}
