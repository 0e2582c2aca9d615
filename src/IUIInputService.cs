/*
 * Contract for the on-screen input overlay: mode and data with change events, per-part animation
 * and enabling, and reset to defaults.
 */
using System;
using UnityEngine;

public interface IUIInputService
{
    event Action<UIInputDataChangeEvent> OnDataChanged;
    bool Available { get; }
    UIInput Input { set; }
    UIInputMode Mode { get; set; }
    UIInputData Data { get; set; }
    bool AdjustmentMode { get; set; }
    void NextMode();
    /// <summary>
    /// UIInputType is a flags enum, so All addresses the pause and controls parts together.
    /// </summary>
    void Animate(UIInputType type, UIInputAnimation animation);
    void SetFunctionality(UIInputType inputType, UIInputFunctionality functionality);
    void ResetToDefault();
    bool TryGetInput(out UIInput input);
}
