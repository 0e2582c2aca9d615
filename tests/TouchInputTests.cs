/*
 * Tests the on-screen touch overlay, where UIInputButton pointer events feed UIInput's button
 * states and digital horizontal axis. It also checks that IUIInputService hands back the
 * registered input, cycles the overlay mode, keeps it across a restart and resets it to the
 * default.
 */
using System.Collections.Generic;
using Bridavia;
using PlatformerPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class TouchInputTests : TestGame
{
    IUIInputService Overlay => Core.Get<IUIInputService>();

    static void Touch(UIInputButton button, bool down)
    {
        // Sends pointer down or up straight to the button through the EventSystem handlers, as a
        // touch would.
        var pointer = new PointerEventData(EventSystem.current);
        if (down) ExecuteEvents.Execute(button.gameObject, pointer, ExecuteEvents.pointerDownHandler);
        else ExecuteEvents.Execute(button.gameObject, pointer, ExecuteEvents.pointerUpHandler);
    }

    [Fact]
    public void TheOverlayButtonsDriveTheTouchInput()
    {
        var go = new GameObject("Overlay");
        go.SetActive(false);
        var input = go.AddComponent<UIInput>();
        input.jumpButton = new GameObject("Jump").AddComponent<UIInputButton>();
        input.actionButton = new GameObject("Action").AddComponent<UIInputButton>();
        input.pauseButton = new GameObject("Pause").AddComponent<UIInputButton>();
        var axis = go.AddComponent<UIInputAxis>();
        axis.negative = new GameObject("Left").AddComponent<UIInputButton>();
        axis.positive = new GameObject("Right").AddComponent<UIInputButton>();
        input.horizontalAxis = axis;
        go.SetActive(true);
        // Activating the overlay registers this UIInput with the service.
        Assert.True(Overlay.TryGetInput(out var registered) && registered == input);

        Touch(input.jumpButton, true);
        Touch(axis.negative, true);
        Engine.Frame();
        // A press reads Pressed on its first frame and Held on the next; a release reads Up, then
        // Released.
        Assert.Equal(ButtonState.Pressed, input.JumpButton);
        Assert.Equal(-1, input.HorizontalAxisDigital);
        Engine.Frame();
        Assert.Equal(ButtonState.Held, input.JumpButton);
        Assert.True(input.AnyKey);

        // Holding both directions cancels to 0, and releasing right returns the axis to -1.
        Touch(axis.positive, true);
        Assert.Equal(0, input.HorizontalAxisDigital);
        Touch(axis.positive, false);
        Assert.Equal(-1, input.HorizontalAxisDigital);
        Touch(input.jumpButton, false);
        Engine.Frame();
        Assert.Equal(ButtonState.Up, input.JumpButton);
        Engine.Frame();
        Assert.Equal(ButtonState.Released, input.JumpButton);
    }

    [Fact]
    public void TheOverlayModeCyclesIsKeptAndCanBeReset()
    {
        Assert.True(Overlay.Available);
        Assert.Equal(UIInputMode.Gamepad, Overlay.Mode);
        var keeper = new GameObject("Keeper").AddComponent<SelectionKeeper>();
        Assert.True(keeper.enabled);
        var changes = new List<UIInputDataChangeEvent>();
        Overlay.OnDataChanged += changes.Add;

        // NextMode moves from Gamepad to Bottom, raises a non-default change and disables the
        // SelectionKeeper. The mode survives persist and reboot, and ResetToDefault returns to
        // Gamepad with isDefaultData set.
        Overlay.NextMode();

        Assert.Equal(UIInputMode.Bottom, Overlay.Mode);
        Assert.False(changes[0].isDefaultData);
        Assert.False(keeper.enabled);
        DatabaseUtils.PersistAllDatabases();
        Boot();
        Assert.Equal(UIInputMode.Bottom, Overlay.Mode);
        // Subscribes again after Boot so that the reset's event lands in changes[1].
        Overlay.OnDataChanged += changes.Add;
        Overlay.ResetToDefault();
        Assert.Equal(UIInputMode.Gamepad, Overlay.Mode);
        Assert.True(changes[1].isDefaultData);
    }
}
