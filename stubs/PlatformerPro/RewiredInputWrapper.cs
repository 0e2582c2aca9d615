// Stand-in for Platformer PRO's Rewired input wrapper (PlatformerPro.ThirdPartyWrappers): plain
// stand-in. It reads the movement axis and the jump, run and pause buttons from Rewired player 0's
// actions named in its fields (run is the game's "Action"); the other inputs read as released.
using Rewired;
using UnityEngine;

namespace PlatformerPro.ThirdPartyWrappers
{
    /// <summary>
    /// Every read looks the action up by name in ReInput.mapping and asks the Rewired player for
    /// it. A button reports Pressed on its first frame, Held while down, Up on release, and
    /// Released otherwise. The horizontal axis reads as digital beyond ±0.5.
    /// </summary>
    public class RewiredInputWrapper : Input
    {
        public int playerId;
        public string horizontalAxisName = "Move";
        public string jumpButtonName = "Jump";
        public string runButtonName = "Action";
        public string pauseButtonName = "Pause";

        Player Player => ReInput.players.GetPlayer(playerId);

        ButtonState Button(string actionName)
        {
            int action = ReInput.mapping.GetAction(actionName).id;
            if (Player.GetButtonDown(action)) return ButtonState.Pressed;
            if (Player.GetButton(action)) return ButtonState.Held;
            return Player.GetButtonUp(action) ? ButtonState.Up : ButtonState.Released;
        }

        public override float HorizontalAxis => Player.GetAxis(ReInput.mapping.GetAction(horizontalAxisName).id);
        public override int HorizontalAxisDigital => HorizontalAxis > 0.5f ? 1 : HorizontalAxis < -0.5f ? -1 : 0;
        public override ButtonState HorizontalAxisState => HorizontalAxisDigital == 0 ? ButtonState.Released : ButtonState.Held;
        public override float VerticalAxis => 0f;
        public override int VerticalAxisDigital => 0;
        public override ButtonState VerticalAxisState => ButtonState.Released;
        public override float AltHorizontalAxis => 0f;
        public override int AltHorizontalAxisDigital => 0;
        public override ButtonState AltHorizontalAxisState => ButtonState.Released;
        public override float AltVerticalAxis => 0f;
        public override int AltVerticalAxisDigital => 0;
        public override ButtonState AltVerticalAxisState => ButtonState.Released;
        public override ButtonState JumpButton => Button(jumpButtonName);
        public override ButtonState RunButton => Button(runButtonName);
        public override ButtonState PauseButton => Button(pauseButtonName);
        public override ButtonState ActionButton => ButtonState.Released;
        public override bool AnyKey => Player.GetAnyButton();

        public override ButtonState GetActionButtonState(int buttonIndex) => ButtonState.Released;
        public override void ForceButtonState(int index, ButtonState state) { }
        public override bool SetKey(KeyType type, KeyCode keyCode) => false;
        public override bool SetKey(KeyType type, KeyCode keyCode, int keyNumber) => false;
        public override KeyCode GetKeyForType(KeyType type, int keyNumber) => KeyCode.None;
        public override string GetAxisForType(KeyType type) => null;
        public override bool SetAxis(KeyType type, string axis, bool reverseAxis) => false;
        public override bool SaveInputData() => false;
        public override bool LoadInputData(string dataName) => false;
        public override void LoadInputData(StandardInputData data) { }
    }
}
