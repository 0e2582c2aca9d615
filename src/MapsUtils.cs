using Rewired;
using RewiredConsts;
using UnityEngine;

/// <summary>
/// The controller layouts the options offer and how they are bound in Rewired's maps. A keyboard
/// type is named after its keys: jump then action (moving with the arrows), or WASD (W jumps, S
/// acts, A and D move). A joystick type is one of the ButtonLayout face-button layouts.
/// </summary>
public static class MapsUtils
{
    public static readonly string[] FaceButtons = { "Bottom Button", "Left Button", "Right Button", "Top Button" };

    public static ButtonLayout GenerateJoystickDisposal(JoystickTypes type)
    {
        switch (type)
        {
            case JoystickTypes.TypeB:
                return ButtonLayout.TypeB;
            case JoystickTypes.TypeC:
                return ButtonLayout.TypeC;
            case JoystickTypes.TypeD:
                return ButtonLayout.TypeD;
            default:
                return ButtonLayout.TypeA;
        }
    }

    public static void ApplyJoystickDisposal(ControllerMap map, ButtonLayout layout)
    {
        string[] actions = { layout.bottomButtonAction, layout.leftButtonAction, layout.rightButtonAction, layout.topButtonAction };
        for (int i = 0; i < FaceButtons.Length; i++)
            map.ReplaceOrCreateElementMap(new ElementAssignment(FaceButtons[i], ReInput.mapping.GetAction(actions[i]).id));
    }

    public static void ApplyKeyboardDisposal(ControllerMap map, KeyboardTypes type)
    {
        string name = type.ToString();
        bool wasd = type == KeyboardTypes.WASD;
        map.DeleteElementMapsWithAction(ReConsts.Action.MOVE);
        map.DeleteElementMapsWithAction(ReConsts.Action.JUMP);
        map.DeleteElementMapsWithAction(ReConsts.Action.ACTION);
        Bind(map, wasd ? "A" : KeyCode.LeftArrow.ToString(), ReConsts.Action.MOVE, Pole.Negative);
        Bind(map, wasd ? "D" : KeyCode.RightArrow.ToString(), ReConsts.Action.MOVE, Pole.Positive);
        Bind(map, wasd ? "W" : name.Substring(0, 1), ReConsts.Action.JUMP, Pole.Positive);
        Bind(map, wasd ? "S" : name.Substring(1, 1), ReConsts.Action.ACTION, Pole.Positive);
    }

    private static void Bind(ControllerMap map, string key, int action, Pole pole) =>
        map.ReplaceOrCreateElementMap(new ElementAssignment(key, action, pole));
}
