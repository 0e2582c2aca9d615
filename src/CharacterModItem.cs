/*
 * Describes one character mod and loads its preview and spritesheet textures into observables.
 * RetrieveTextures starts each load only when that texture is still null and its path is set.
 * Results arrive later through the promise, so consumers should watch the observables rather than
 * read them right after the call.
 */
using RSG;
using SQLite4Unity3d;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[System.Serializable]
public class CharacterModItem
{
    public ulong fileId;
    public ulong ownerID;
    public string title;
    public string description;
    public string owner;
    public string contentFolderPath;
    public string previewImagePath;

    /// <summary>
    /// New items start with the single tag Character.
    /// </summary>
    public List<string> tags = new List<string>() { "Character" };

    [Space]
    public Observable<Texture2D> spritesheetTex = new Observable<Texture2D>();
    public Observable<Texture2D> previewTex = new Observable<Texture2D>();

    public void RetrieveTextures()
    {
        if (previewTex.Value == null && !string.IsNullOrEmpty(previewImagePath))
        {
            TextureUtils.LoadTexture(previewImagePath, linearConvertion: true)
                .Done((tex) =>
                {
                    previewTex.Value = tex;
                });
        }

        if (spritesheetTex.Value == null && !string.IsNullOrEmpty(contentFolderPath))
        {
            // The spritesheet is read from Character.png inside the content folder.
            TextureUtils.LoadTexture(Path.Combine(contentFolderPath, "Character.png"), linearConvertion: true)
                .Done((tex) =>
                {
                    spritesheetTex.Value = tex;
                });
        }
    }
}
