using System;

public enum SwitchStates
{
    OFF,
    ON
}

/// <summary>
/// A two-state switch that calls its action when it turns on or off; turning it to the state it
/// already has does nothing.
/// </summary>
public class StateSwitch
{
    private readonly Action onTurnOn;
    private readonly Action onTurnOff;

    public SwitchStates CurrentState { get; private set; }

    public StateSwitch(Action onTurnOn, Action onTurnOff, SwitchStates initialState)
    {
        this.onTurnOn = onTurnOn;
        this.onTurnOff = onTurnOff;
        CurrentState = initialState;
    }

    public void TurnOn()
    {
        if (CurrentState == SwitchStates.ON)
            return;
        CurrentState = SwitchStates.ON;
        onTurnOn?.Invoke();
    }

    public void TurnOff()
    {
        if (CurrentState == SwitchStates.OFF)
            return;
        CurrentState = SwitchStates.OFF;
        onTurnOff?.Invoke();
    }
}
