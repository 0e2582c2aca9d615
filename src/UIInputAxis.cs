using UnityEngine;
using System;

public class UIInputAxis : MonoBehaviour
{
    public UIInputButton negative;
    public UIInputButton positive;

    public int Value { get; private set; }
    /// <summary>
    /// Down and Up also need a non-zero Value, so releasing one button while the other still holds
    /// it reports nothing.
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
    /// Pressing both directions gives 0, and releasing one of them leaves 0 even while the other is
    /// still held; e.g. hold left, press right, release right gives 0.
    /// </summary>
    private void SetCurrentState(bool stateOfButtonChanged, bool currentStateFromTheOther, int stateToTransit)
    {
        Value = (stateOfButtonChanged && !currentStateFromTheOther) ? stateToTransit : 0;
        // Fired on every button change, even when Value stays the same.
        OnAxisChange?.Invoke(Value);
    }
}
