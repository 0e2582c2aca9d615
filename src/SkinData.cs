using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skin as a collection stores it: id, name, owner, the mod item it comes from (none for built-in
/// skins) and its sprites by name, observable so a texture arriving later replaces them.
/// </summary>
public class SkinData
{
    public ulong ID;
    public string name;
    public string owner;
    public CharacterModItem item;
    public Observable<Dictionary<string, Sprite>> sprites = new Observable<Dictionary<string, Sprite>>();
}
