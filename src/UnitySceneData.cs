/*
 * Identifies a Unity scene by its asset name.
 */
using Bridavia.Services.Bootstrapper;


public struct UnitySceneData
{
    public string assetName;
}
