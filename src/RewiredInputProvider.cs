/*
 * Implements IInputService by forwarding every property and method to the static
 * RewiredInputUtils. Its three change events are re-raised as events on this instance. Settings
 * such as keyboard type, joystick type and axis inversion live in that static class, so every
 * provider instance reads and writes the same state. Subscriptions are made in the constructor,
 * and this class has no way to undo them.
 */
using System;
using UnityEngine;

public class RewiredInputProvider : IInputService
{
    public event Action<bool> OnControllersAvailabilityChange;
    public event Action<KeyboardInputActions> onKeyboardLayoutChange;
    public event Action<ButtonLayout> onJoystickLayoutChange;

    /// <summary>
    /// Down members forward the Down flags and Pressed members forward the Pressed flags; this
    /// class does not decide the difference.
    /// </summary>
    public bool AnyDown => RewiredInputUtils.AnyDown;
    public bool AnyKeyDown => RewiredInputUtils.AnyKeyDown;

    public bool AnyPressed => RewiredInputUtils.AnyPressed;
    public bool AnyKeyPressed => RewiredInputUtils.AnyKeyPressed;

    public bool PauseDown => RewiredInputUtils.PauseDown;
    public bool SubmitDown => RewiredInputUtils.SubmitDown;
    public bool CancelDown => RewiredInputUtils.CancelDown;
    public bool CancelUp => RewiredInputUtils.CancelUp;
    public bool DeleteSlotPressed => RewiredInputUtils.DeleteSlotPressed;

    public bool ControllersConnected => RewiredInputUtils.ControllersConnected;

    public KeyboardTypes KeyboardType
    {
        get => RewiredInputUtils.KeyboardType;
        // Assigning here changes the shared static setting, so every other user of
        // RewiredInputUtils sees it at once.
        set => RewiredInputUtils.KeyboardType = value;
    }

    public JoystickTypes JoystickType
    {
        get => RewiredInputUtils.JoystickType;
        set => RewiredInputUtils.JoystickType = value;
    }

    public KeyboardInputActions KeyboardActions => RewiredInputUtils.KeyboardActions;

    /// <summary>
    /// The layout exposed here is RewiredInputUtils.JoystickActions, under a different name.
    /// </summary>
    public ButtonLayout CurrentJoystickLayout => RewiredInputUtils.JoystickActions;

    public bool IsXInverted
    {
        // The X flag maps to JoystickAxisXInverted, while the Y flag maps to IsYInverted.
        get => RewiredInputUtils.JoystickAxisXInverted;
        set => RewiredInputUtils.JoystickAxisXInverted = value;
    }

    public bool IsYInverted
    {
        get => RewiredInputUtils.IsYInverted;
        set => RewiredInputUtils.IsYInverted = value;
    }

    public RewiredInputProvider()
    {
        SubscribeEvents();
    }

    public bool GetKeyDown(KeyCode keyCode)
    {
        return RewiredInputUtils.GetKeyDown(keyCode);
    }

    public void Vibrate(float intensity)
    {
        // The intensity is passed on unchanged; this class applies no range check.
        RewiredInputUtils.Vibrate(intensity);
    }

    public void StopVibration()
    {
        RewiredInputUtils.StopVibration();
    }

    private void SubscribeEvents()
    {
        RewiredInputUtils.OnControllersAvailabilityChange += TriggerInputStateChange;
        RewiredInputUtils.onKeyboardLayoutChange += TriggerKeyboardLayoutChangeEvent;
        RewiredInputUtils.onJoystickLayoutChange += TriggerJoystickLayoutChangeEvent;
    }

    /// <summary>
    /// With no listeners attached, the null-conditional call drops the forwarded event.
    /// </summary>
    private void TriggerInputStateChange(bool hasControllers)
    {
        OnControllersAvailabilityChange?.Invoke(hasControllers);
    }

    private void TriggerKeyboardLayoutChangeEvent(KeyboardInputActions inputs)
    {
        onKeyboardLayoutChange?.Invoke(inputs);
    }

    private void TriggerJoystickLayoutChangeEvent(ButtonLayout inputs)
    {
        onJoystickLayoutChange?.Invoke(inputs);
    }
}
