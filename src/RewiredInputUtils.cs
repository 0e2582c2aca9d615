/*
 * Every read goes back to Rewired for the one player, the keyboard and the default maps; only the
 * layout types and axis inverters are kept. Setting a layout type stores it, re-binds the matching
 * default map and then raises its change event with the resulting bindings. A static constructor
 * forwards controller connects and disconnects as a single flag.
 */
using System;
using System.Linq;
using Rewired;
using RewiredConsts;
using UnityEngine;

/// <summary>
/// Static access to the Rewired player for the input service: its actions this frame, the keyboard
/// and joystick layouts (changing one re-binds the maps and reports the new bindings), axis
/// inversion of the joystick maps, vibration, and joysticks coming and going.
/// </summary>
public static class RewiredInputUtils
{
    /// <summary>
    /// Gives the ButtonLayout for each joystick type; JoystickActions reads it with the stored
    /// type.
    /// </summary>
    private static readonly JoystickLayoutManager joystickLayouts = new JoystickLayoutManager();
    private static KeyboardTypes keyboardType;
    private static JoystickTypes joystickType;
    private static AxisInverter xInverter;
    private static AxisInverter yInverter;

    /// <summary>
    /// Raised on each connect and disconnect with whether any joystick is still there, not which
    /// one changed: unplugging one of two joysticks reports true.
    /// </summary>
    public static event Action<bool> OnControllersAvailabilityChange;
    public static event Action<KeyboardInputActions> onKeyboardLayoutChange;
    public static event Action<ButtonLayout> onJoystickLayoutChange;

    private static Player Player => ReInput.players.GetPlayer(ReConsts.Player.PLAYER);
    private static Keyboard Keyboard => ReInput.controllers.Keyboard;
    private static ControllerMap KeyboardMap => Player.controllers.maps.GetMap(ControllerType.Keyboard, ReConsts.Category.DEFAULT, ReConsts.Layout.Keyboard.DEFAULT);
    private static ControllerMap JoystickMap => Player.controllers.maps.GetMap(ControllerType.Joystick, ReConsts.Category.DEFAULT, ReConsts.Layout.Joystick.DEFAULT);
    /// <summary>
    /// Both inverters are built on first use; X is given MOVE and UIHORIZONTAL, Y only UIVERTICAL.
    /// </summary>
    private static AxisInverter XInverter => xInverter ?? (xInverter = new AxisInverter(ReConsts.Action.MOVE, ReConsts.Action.UIHORIZONTAL));
    private static AxisInverter YInverter => yInverter ?? (yInverter = new AxisInverter(ReConsts.Action.UIVERTICAL));

    /// <summary>
    /// Runs before the first use of any member of this class, so connection changes before then
    /// raise nothing here.
    /// </summary>
    static RewiredInputUtils()
    {
        ReInput.ControllerConnectedEvent += e => OnControllersAvailabilityChange?.Invoke(ControllersConnected);
        ReInput.ControllerDisconnectedEvent += e => OnControllersAvailabilityChange?.Invoke(ControllersConnected);
    }

    /// <summary>
    /// The Down properties are true only in the frame a button goes down, the Pressed ones while it
    /// is held.
    /// </summary>
    public static bool AnyDown => Player.GetAnyButtonDown();
    public static bool AnyKeyDown => Keyboard.GetAnyButtonDown();
    public static bool AnyPressed => Player.GetAnyButton();
    public static bool AnyKeyPressed => Keyboard.GetAnyButton();
    public static bool PauseDown => Player.GetButtonDown(ReConsts.Action.PAUSE);
    public static bool SubmitDown => Player.GetButtonDown(ReConsts.Action.UISUBMIT);
    public static bool CancelDown => Player.GetButtonDown(ReConsts.Action.UICANCEL);
    public static bool CancelUp => Player.GetButtonUp(ReConsts.Action.UICANCEL);

    /// <summary>
    /// Both delete actions held together.
    /// </summary>
    public static bool DeleteSlotPressed => Player.GetButton(ReConsts.Action.DELETEFILE1) && Player.GetButton(ReConsts.Action.DELETEFILE2);
    public static bool ControllersConnected => ReInput.controllers.joystickCount > 0;

    public static KeyboardTypes KeyboardType
    {
        get => keyboardType;
        set
        {
            keyboardType = value;
            // Keyboard re-binding takes the type itself, while the joystick one gets the
            // ButtonLayout looked up for the type.
            MapsUtils.ApplyKeyboardDisposal(KeyboardMap, value);
            // Built after re-binding, so listeners get the new key names.
            onKeyboardLayoutChange?.Invoke(KeyboardActions);
        }
    }

    public static JoystickTypes JoystickType
    {
        get => joystickType;
        set
        {
            // Stored first because JoystickActions reads it to pick the layout applied and
            // reported.
            joystickType = value;
            MapsUtils.ApplyJoystickDisposal(JoystickMap, JoystickActions);
            onJoystickLayoutChange?.Invoke(JoystickActions);
        }
    }

    public static ButtonLayout JoystickActions => joystickLayouts[joystickType];

    /// <summary>
    /// The lower-case names of the keys bound to each action, e.g. "leftarrow", "z", "escape".
    /// </summary>
    public static KeyboardInputActions KeyboardActions => new KeyboardInputActions
    {
        move = KeyNames(ReConsts.Action.MOVE),
        jump = KeyNames(ReConsts.Action.JUMP),
        action = KeyNames(ReConsts.Action.ACTION),
        pause = KeyNames(ReConsts.Action.PAUSE),
    };

    public static bool JoystickAxisXInverted
    {
        get => XInverter.Inverted;
        set => XInverter.Inverted = value;
    }

    public static bool IsYInverted
    {
        get => YInverter.Inverted;
        set => YInverter.Inverted = value;
    }

    public static bool GetKeyDown(KeyCode keyCode) => Keyboard.GetKeyDown(keyCode);

    public static void Vibrate(float intensity)
    {
        // Motors 0 and 1 get the same intensity.
        Player.SetVibration(0, intensity);
        Player.SetVibration(1, intensity);
    }

    public static void StopVibration() => Player.StopVibration();

    /// <summary>
    /// Lists every key in the keyboard map bound to the action, so two keys give two names and an
    /// unbound action gives an empty array.
    /// </summary>
    private static string[] KeyNames(int action) =>
        KeyboardMap.ElementMapsWithAction(action).Select(map => map.elementIdentifierName.ToLower()).ToArray();
}
