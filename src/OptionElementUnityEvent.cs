using System;
using UnityEngine.Events;

/// <summary>
/// Carries the option element an OptionSelectable moved to or left.
/// </summary>
[Serializable]
public class OptionElementUnityEvent : UnityEvent<OptionElement>
{
}
