using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's character. Only the part that endings and FTUX read is written yet: the current
/// hero and the items it carries.
/// </summary>
public class Hero : MonoBehaviour
{
    public static Hero instance;

    public List<CharacterItem> currentItems = new List<CharacterItem>();

    private void Awake()
    {
        instance = this;
    }
}
