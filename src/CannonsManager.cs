using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections.Generic;

public class CannonsManager : SerializedMonoBehaviour
{
    public static CannonsManager instance;
    public Dictionary<CannonType, GameObject> cannons;

    void Awake()
    {
        instance = this;

        // Only the cannons already available are shown; one bought at the shop shows from the
        // next scene load.
        foreach (KeyValuePair<CannonType, GameObject> pair in cannons)
        {
            bool visible = IsCannonAvailable(pair.Key);
            pair.Value.SetActive(visible);
        }
    }

    public void UnlockCannon(CannonType cannonType)
    {
        // Stored under the enum name plus "Cannon", so renaming a CannonType member loses its
        // saved unlock.
        PlayerPrefs.SetInt(cannonType.ToString() + "Cannon", 1);
    }

    public bool IsCannonAvailable(CannonType cannonType)
    {
        // Beach counts as available even with no saved flag.
        return PlayerPrefs.GetInt(cannonType.ToString() + "Cannon", 0) != 0 || cannonType == CannonType.Beach;
    }
}
