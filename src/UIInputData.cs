/*
 * Types for the on-screen input overlay: display mode, flags selecting its parts, animations,
 * enable state, and the change event.
 */
using System;
using UnityEngine;

public enum UIInputMode
{
    Bottom,
    Transparent,
    Gamepad
}

[Flags]
public enum UIInputType
{
    Pause = 1 << 0,
    Controls = 1 << 1,
    /// <summary>
    /// All is 1 | 2 = 3, so a test such as (type &amp; Pause) != 0 holds for both Pause and All.
    /// </summary>
    All = Pause | Controls
};

public enum UIInputAnimation
{
    Hide, Show, FadeIn, FadeOut
}

public enum UIInputFunctionality
{
    Enable, Disable
}

/// <summary>
/// The settings of the on-screen input overlay.
/// </summary>
[Serializable]
public class UIInputData
{
    public UIInputMode mode;
}

public struct UIInputDataChangeEvent
{
    public bool isDefaultData;
    public UIInputData data;
}
