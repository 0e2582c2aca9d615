/*
 * Static helpers around progression. GetProgressionValueFromSlot reads a slot's ending progression
 * value. When that value is 100 or more, it adds the optional progression value for the same slot
 * and reports the sum; below 100 it reports the ending value alone. The other two helpers read and
 * delete proto endings stored as PlayerPrefs int flags named after each enum value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ProgressionUtils
{
    static IProgressionService Progression => Bridavia.Core.Get<IProgressionService>();

    public static void GetProgressionValueFromSlot(int slot, Action<int> onRetrieved)
    {
        Progression.GetEndingsProgressionValueFromSlot(slot, (unlockedEndings) =>
        {
            // The threshold applies to the summed progression value, while AllFirstEndingsUnlocked
            // in ProgressionProvider counts endings.
            if (unlockedEndings >= 100)
            {
                Bridavia.Core.Get<IOptionalProgressionService>().ProgressionValueFromSlot(slot, (value) =>
                {
                    onRetrieved?.Invoke(unlockedEndings + value);
                });
            }
            else
                onRetrieved?.Invoke(unlockedEndings);
        });
    }

    // Backwards compatibility para versiones vac as que solo tenemos guardado en el PlayerPrefs
    public static List<Proto.EndingTypes> ProtoPlayerPrefsSaveToList()
    {
        var list = new List<Proto.EndingTypes>();
        foreach  (var protoEnding in EnumUtils<Proto.EndingTypes>.Values)
        {
            // A flag of 1 means unlocked; a missing key reads as 0 and is skipped.
            if (PlayerPrefs.GetInt(protoEnding.ToString()) == 1)
                list.Add(protoEnding);
        }
        return list;
    }

    // Backwards compatibility para versiones vac as que solo tenemos guardado en el PlayerPrefs
    public static void ClearProtoEndingsPlayerPrefs()
    {
        foreach (var protoEnding in EnumUtils<Proto.EndingTypes>.Values)
        {
            // Deletes the flag for every enum value, whether or not it was set.
            PlayerPrefs.DeleteKey(protoEnding.ToString());

        }
    }
}
