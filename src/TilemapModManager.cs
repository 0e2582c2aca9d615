/*
 * On Awake, activates the mod tilemap object whose name matches the current sprite mod and
 * deactivates the default tilemap. With no match, nothing changes. Exceptions are caught and
 * logged instead of propagating.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TilemapModManager : MonoBehaviour
{
    public GameObject defaultTilemap;
    public List<GameObject> mods;

    private SpriteModService modService => Bridavia.Core.Get<SpriteModService>();

    private void Awake()
    {
        try
        {
            InstantiateTilemap();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    private void InstantiateTilemap()
    {
        bool modFound = false;
        foreach (GameObject mod in mods)
        {
            if (modService.CurrentSet == mod.name)
            {
                mod.SetActive(true);
                modFound = true;
                break;
            }
        }

        if (modFound)
        {
            defaultTilemap.SetActive(false);
        }
    }
}
