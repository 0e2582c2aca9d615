using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A restart is a new process, where no slot has been made non-saveable yet: the provider keeps
/// those slots in a static set, which a boot in the same process would otherwise carry over.
/// </summary>
static class SaveSlotRestart
{
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
    static void Restart() =>
        ((HashSet<int>)typeof(SaveSlotProvider).GetField("slotsWithoutSaving", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
}
