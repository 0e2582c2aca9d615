/*
 * Input contract read through polled flags, such as any key or button down or pressed, pause,
 * submit, cancel and deleting a slot, plus settable keyboard and joystick types and axis
 * inversion. Events announce changes in controller availability and layout. Vibrate takes a float
 * intensity, and StopVibration is its counterpart.
 */
using System;
using UnityEngine;

public interface IInputService
{
    event Action< bool              > OnControllersAvailabilityChange;
    event Action< KeyboardInputActions >onKeyboardLayoutChange;
    event Action< ButtonLayout       > onJoystickLayoutChange;

    bool   AnyKeyDown           { get; }
    bool   AnyDown              { get; }
    bool   AnyKeyPressed        { get; }
    bool   AnyPressed           { get; }
    bool   PauseDown            { get; }
    bool   SubmitDown           { get; }
    bool   CancelDown           { get; }
    bool   CancelUp             { get; }
    bool   DeleteSlotPressed    { get; }
    bool   ControllersConnected { get; }

    KeyboardTypes   KeyboardType { get; set; }
    JoystickTypes   JoystickType { get; set; }

    bool IsXInverted { get; set; }
    bool IsYInverted { get; set; }

    KeyboardInputActions KeyboardActions       { get; }
    ButtonLayout         CurrentJoystickLayout { get; }

    bool GetKeyDown( KeyCode keyCode );
    void Vibrate( float intensity );
    void StopVibration();
}
