using UnityEngine;

/// <summary>
/// Loads assets named after their type: UnityAdsData is read from Resources/UnityAdsData.
/// </summary>
public static class ResourcesUtils
{
    public static T Load<T>() where T : Object => Resources.Load<T>(typeof(T).Name);

    /// <summary>
    /// Every asset of the type anywhere under Resources.
    /// </summary>
    public static T[] LoadAll<T>() where T : Object => Resources.LoadAll<T>(string.Empty);
}
