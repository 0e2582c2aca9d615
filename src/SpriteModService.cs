/*
 * Switches the active sprite mod by name, using a map from names to Resources paths read from one
 * asset at construction. Setting CurrentSet to a known name loads that set's sprites into the
 * shared entries. A name not in the map restores the originals. Either way an E_SpriteModChanged
 * event is raised.
 */
using RSG;
using System.Collections.Generic;
using UnityEngine;

public class SpriteModService
{
    private readonly SpriteModSet skinSet = new SpriteModSet();
    private readonly Dictionary<string,string> mods;
    public List<string> ModNames { get; }

    public bool hasActiveMod => !string.IsNullOrEmpty(CurrentSet);

    public SpriteModService()
    {
        mods = Resources.Load<SpriteSkinServiceResources>("SpriteSkinServiceResources").GetResourcePathsDictionary();
        ModNames = new List<string>(mods.Keys);
    }

    public string CurrentSet { get => skinSet.mod; set => LoadSet(value); }

    public SpriteModData this[Sprite original]
    {
        get => skinSet.GetValue(original);
    }

    public void DeactivateCurrent()
    {
        LoadSet("");
    }

    private void LoadSet(string set)
    {
        bool exists = mods.TryGetValue(set, out string path);

        if (!exists)
        {
            skinSet.SetAllToOriginal();
        }
        else
        {
            skinSet.LoadFromResources(set, path);
        }
        Events.Trigger(new E_SpriteModChanged { mod = set, isDefault = !exists });
    }
}
