/*
 * Checks the input service against Rewired's simulated keyboard and joysticks: key and button
 * edges, controller connection events, vibration, layouts chosen through the options service, and
 * axis inversion. Each press or release is followed by a frame before its state is read, except
 * where a test checks that an options change takes effect at once. The last test activates a
 * wrapper test component and reads what it writes to the log.
 */
using Bridavia;
using Rewired;
using RewiredConsts;
using UnityEngine;
using Xunit;

public class InputTests : TestGame
{
    /// <summary>
    /// These properties resolve the services and the Rewired player on every access instead of
    /// caching them.
    /// </summary>
    IInputService Input => Core.Get<IInputService>();
    IOptionsService Options => Core.Get<IOptionsService>();
    Keyboard Keys => ReInput.controllers.Keyboard;
    Player Player => ReInput.players.GetPlayer(ReConsts.Player.PLAYER);

    [Fact]
    public void PressedKeysAndButtonsReachTheInputService()
    {
        Keys.Press(KeyCode.Return);
        Engine.Frame();
        Assert.True(Input.SubmitDown && Input.AnyDown && Input.AnyKeyDown);
        // On the second frame with Return still held, the down edges are gone but AnyKeyPressed
        // stays true, so the down flags last one frame.
        Engine.Frame();
        Assert.False(Input.SubmitDown || Input.AnyDown);
        Assert.True(Input.AnyKeyPressed);

        Keys.Release(KeyCode.Return);
        Keys.Press(KeyCode.Escape);
        Engine.Frame();
        // Escape counts both as cancel and as pause.
        Assert.True(Input.CancelDown && Input.PauseDown);
        Keys.Release(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Input.CancelUp);
        Keys.Press(KeyCode.Delete);
        Engine.Frame();
        Assert.True(Input.DeleteSlotPressed);

        bool? available = null;
        // The handler keeps the last connection state and stays null until something connects.
        // Connecting sets it true and disconnecting sets it false, with no frame run in between.
        Input.OnControllersAvailabilityChange += connected => available = connected;
        var pad = ReInput.controllers.ConnectJoystick();
        Assert.True(available);
        Assert.True(Input.ControllersConnected);
        pad.Press("Start");
        Engine.Frame();
        Assert.True(Input.PauseDown && Input.AnyDown);
        // The joystick press sets AnyDown but not AnyKeyDown, which the Return press above did
        // set.
        Assert.False(Input.AnyKeyDown);
        // A vibration of 0.5 reaches the pad's first motor unchanged.
        Input.Vibrate(0.5f);
        Assert.Equal(0.5f, pad.vibrationLevels[0]);
        ReInput.controllers.DisconnectJoystick(pad);
        Assert.False(available);
    }

    [Fact]
    public void ChoosingAnotherLayoutChangesTheBindingsTheGameReports()
    {
        KeyboardInputActions keys = default;
        ButtonLayout buttons = default;
        Input.onKeyboardLayoutChange += k => keys = k;
        Input.onJoystickLayoutChange += b => buttons = b;
        Assert.Equal(new[] { "leftarrow", "rightarrow" }, Input.KeyboardActions.move);
        Assert.Equal(new[] { "z" }, Input.KeyboardActions.jump);

        // Both setters raise the layout events at once, so the captured keys and buttons are
        // checked without running a frame.
        Options.KeyboardControlType = KeyboardTypes.WASD;
        Options.JoystickControlType = JoystickTypes.TypeC;

        Assert.Equal(new[] { "a", "d" }, keys.move);
        Assert.Equal(new[] { "w" }, keys.jump);
        Assert.Equal(new[] { "s" }, keys.action);
        Assert.Equal(new[] { "escape" }, keys.pause);
        Assert.Equal(ButtonLayout.TypeC.bottomButtonAction, buttons.bottomButtonAction);
        Assert.Equal("Action", Input.CurrentJoystickLayout.bottomButtonAction);

        var pad = ReInput.controllers.ConnectJoystick();
        pad.Press("Bottom Button");
        Keys.Press(KeyCode.W);
        Keys.Press(KeyCode.LeftArrow);
        Engine.Frame();
        Assert.True(Player.GetButtonDown(ReConsts.Action.ACTION));
        Assert.True(Player.GetButtonDown(ReConsts.Action.JUMP));
        // Under WASD and TypeC, the bottom button maps to Action and W to jump. The held left
        // arrow no longer feeds the move axis, so MOVE reads 0.
        Assert.Equal(0f, Player.GetAxis(ReConsts.Action.MOVE));
        // Under WX, w stays as jump and action moves to x. The left arrow, still held, now reads
        // -1 on MOVE, again without a new frame.
        Options.KeyboardControlType = KeyboardTypes.WX;
        Assert.Equal(new[] { "w" }, keys.jump);
        Assert.Equal(new[] { "x" }, keys.action);
        Assert.Equal(-1f, Player.GetAxis(ReConsts.Action.MOVE));
    }

    [Fact]
    public void InvertingAnAxisFlipsTheJoystickUntilItIsTurnedOff()
    {
        var pad = ReInput.controllers.ConnectJoystick();
        // The stick is pushed to (1, 1), so each expected value shows directly whether that axis
        // is flipped.
        pad.SetAxis("Left Stick X", 1f);
        pad.SetAxis("Left Stick Y", 1f);

        Options.InvertXAxis = true;
        Assert.Equal(-1f, Player.GetAxis(ReConsts.Action.MOVE));
        Assert.Equal(-1f, Player.GetAxis(ReConsts.Action.UIHORIZONTAL));
        Assert.Equal(1f, Player.GetAxis(ReConsts.Action.UIVERTICAL));
        // Setting the option to true a second time keeps MOVE at -1 rather than flipping it back.
        Options.InvertXAxis = true;
        Assert.Equal(-1f, Player.GetAxis(ReConsts.Action.MOVE));

        Options.InvertXAxis = false;
        Options.InvertYAxis = true;
        // With X inversion off and Y inversion on, MOVE returns to 1 and UIVERTICAL flips to -1.
        Assert.Equal(1f, Player.GetAxis(ReConsts.Action.MOVE));
        Assert.Equal(-1f, Player.GetAxis(ReConsts.Action.UIVERTICAL));
        Assert.True(Input.IsYInverted);
    }

    [Fact]
    public void TheInputWrapperTestComponentLogsTheWrappersButtonsAndTheNewBindings()
    {
        var tester = new GameObject("RewiredInputWrapperTest");
        // The object stays inactive while its components are added, so the private debug flag is
        // set before the test component starts.
        tester.SetActive(false);
        tester.AddComponent<PlatformerPro.ThirdPartyWrappers.RewiredInputWrapper>();
        var component = tester.AddComponent<RewiredInputWrapperTest>();
        typeof(RewiredInputWrapperTest).GetField("debugInputWrapper", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(component, true);
        tester.SetActive(true);

        Keys.Press(KeyCode.RightArrow);
        Keys.Press(KeyCode.Z);
        Engine.Frame();
        Engine.Frame();
        // After two frames with right arrow and Z held, the last four log entries are checked in
        // order.
        Assert.Equal(new[] { "1", "Released", "Held", "Released" }, log.GetRange(log.Count - 4, 4));

        Options.KeyboardControlType = KeyboardTypes.WASD;
        var nl = System.Environment.NewLine;
        // Changing the keyboard layout makes the component log the new bindings as one string,
        // with each action on its own line.
        Assert.Contains($"MOVE: a, d{nl}JUMP: w{nl}ACTION: s{nl}PAUSE: escape{nl}", log);
    }
}
