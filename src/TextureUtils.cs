using System;
using System.IO;
using RSG;
using UnityEngine;

/// <summary>
/// Loads image files from disk (mod previews and sprite sheets) into textures.
/// </summary>
public static class TextureUtils
{
    /// <summary>
    /// Rejects when the file cannot be read or holds no image. With linearConvertion the texture
    /// is built in linear color space.
    /// </summary>
    public static IPromise<Texture2D> LoadTexture(string path, bool linearConvertion)
    {
        var promise = new Promise<Texture2D>();
        try
        {
            var texture = new Texture2D(2, 2, TextureFormat.RGBA32, false, linearConvertion);
            if (!texture.LoadImage(File.ReadAllBytes(path)))
            {
                throw new Exception("No image in " + path);
            }
            texture.name = Path.GetFileNameWithoutExtension(path);
            promise.Resolve(texture);
        }
        catch (Exception e)
        {
            promise.Reject(e);
        }
        return promise;
    }
}
