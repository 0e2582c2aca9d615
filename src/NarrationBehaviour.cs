/*
 * Enum of three narration behaviours; Secuential, value zero, is the unset default.
 */
using UnityEngine;

public enum NarrationBehaviour
{
    Secuential,
    WithEvents,
    EndOnInput
}
