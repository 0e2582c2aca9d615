using UnityEngine;
using System;

public class UIInputAxis : MonoBehaviour
{
    public UIInputButton negative;
    public UIInputButton positive;

    public int Value { get; private set; }
    /// <summary>
    /// Down and Up also need a non-zero Value, so pressing one button while the other is held
    /// reports nothing.
    /// </summary>
    public bool Down { get { return (negative.Down || positive.Down) && Value != 0; } }
    public bool Up { get { return (negative.Up || positive.Up) && Value != 0; } }

    public event Action<int> OnAxisChange;

    void Awake()
    {
        negative.OnButtonStateChange += OnNegativeChanged;
        positive.OnButtonStateChange += OnPositiveChanged;
    }
    void OnDestroy()
    {
        negative.OnButtonStateChange -= OnNegativeChanged;
        positive.OnButtonStateChange -= OnPositiveChanged;
    }
    void OnNegativeChanged(bool pressed)
    {
        SetCurrentState(pressed, positive.Pressed, -1);
    }
    void OnPositiveChanged(bool pressed)
    {
        SetCurrentState(pressed, negative.Pressed, 1);
    }


    /// <summary>
    /// Pressing both directions gives 0, and releasing one of them gives the direction still held;
    /// e.g. hold left, press right, release right gives -1.
    /// </summary>
    private void SetCurrentState(bool stateOfButtonChanged, bool currentStateFromTheOther, int stateToTransit)
    {
        Value = stateOfButtonChanged == currentStateFromTheOther ? 0 : (stateOfButtonChanged ? stateToTransit : -stateToTransit);
        // Fired on every button change, even when Value stays the same.
        OnAxisChange?.Invoke(Value);
    }
}
