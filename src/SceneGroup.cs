/*
 * Serializable map from scene type to Unity scene data for one family, which can load a scene by
 * type, build an async loader, or find a type from an asset name.
 */
using System.Collections.Generic;
using Sirenix.Serialization;
using UnityEngine.SceneManagement;

[System.Serializable]
public class SceneGroup
{
    #region FIELDS
    [OdinSerialize]
    private Dictionary<SceneTypes, UnitySceneData> group = new Dictionary<SceneTypes, UnitySceneData>();
    #endregion
    #region METHODS
    /// <summary>
    /// Loads by asset name through SceneManager; an unregistered type throws KeyNotFoundException.
    /// </summary>
    public void Load(SceneTypes scene)
    {
        SceneManager.LoadScene(group[scene].assetName);
    }

    public void Add(SceneTypes scene, UnitySceneData data)
    {
        group.Add(scene, data);
    }

    /// <summary>
    /// Linear search by asset name; on no match the out value is Undefined and the result false.
    /// </summary>
    public bool TryFind(string assetName, out SceneTypes type)
    {
        foreach(var kv in group)
        {
            if(kv.Value.assetName == assetName)
            {
                type = kv.Key;
                return true;
            }
        }

        type = SceneTypes.Undefined;
        return false;
    }
    public SceneAsyncLoader GetAsyncLoader(SceneTypes scene)
    {
        return new SceneAsyncLoader(group[scene].assetName);
    }
    #endregion
}
