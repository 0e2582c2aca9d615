using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registry of modded sprites keyed by sprite name. Entries are shared with bound components, so
/// values are updated in place.
/// </summary>
public class SpriteModSet
{
    private readonly Dictionary<string, SpriteModData> sprites = new Dictionary<string, SpriteModData>();

    public string mod { get; set; }

    public SpriteModData this[string name] { get => sprites[name]; set => sprites[name] = value; }

    public void LoadFromResources(string set, string path)
    {
        foreach (var sprite in TryLoadSprites(set,path))
        {
            // Updating the existing Observable notifies every component already bound to it.
            if (sprites.ContainsKey(sprite.name))
            {
                var current = sprites[sprite.name];
                current.sprite.Value = sprite;
            }
            else sprites.Add(sprite.name, new SpriteModData { sprite = new Observable<Sprite>(sprite) }); 
        }

        // Set only after all sprites load. If loading throws, the previous mod name stays.
        mod = set;
    }

    public void SetAllToOriginal()
    {
        // An empty name marks that no mod is active.
        mod = "";
        foreach (var data in sprites.Values)
        {
            data.sprite.Value = data.original;
        }
    }

    private Sprite[] TryLoadSprites(string set, string path)
    {
        // Check that set exists
        var sprites = Resources.LoadAll<Sprite>(path);
        // Throws when the path holds no sprites, before any entry is changed.
        if(sprites == null || sprites.Length == 0)
            throw new Exception($"Sprites on set {set} not found");
        return sprites;
    }

    public SpriteModData GetValue(Sprite original)
    {
        SpriteModData data;
        if (original == null) // prefabs sometimes dont have sprites assigned
        {
            // Such an entry is not stored, so its Observable never changes.
            data = new SpriteModData { sprite = new Observable<Sprite>() };
        }
        else if (!sprites.TryGetValue(original.name, out data))
        {
            data = AddNewEntry(original, new Observable<Sprite>(original));
        }
        else if (data.original == null)
        {
            // An entry added by a set loaded before any component bound it learns its original
            // here, so turning the set off restores it.
            data.original = original;
        }
        return data;
    }

    private SpriteModData AddNewEntry(Sprite original, Observable<Sprite> mod)
    {
        var data = new SpriteModData
        {
            sprite = mod,
            original = original
        };
        // Keyed by the original's name, so one base sprite always maps to one shared entry.
        sprites.Add(original.name, data);
        return data;
    }
}
