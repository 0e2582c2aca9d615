using System.Collections.Generic;
using Sirenix.Serialization;
using Sirenix.Utilities;
using UnityEngine.SceneManagement;

/// <summary>
/// Maps scene families to scene groups, and routes Load and GetAsyncLoader to the group of the
/// current family. Reading CurrentScene searches every family for the active scene's asset name
/// and, on a match, switches the current family to that one. So the current family follows the
/// scene that is actually loaded, as long as its asset name is registered.
/// </summary>
public class SceneFamilyCollection
{
    #region FIELDS
    [OdinSerialize]
    private Dictionary<SceneFamilies, SceneGroup> families = new Dictionary<SceneFamilies, SceneGroup>();
    private SceneFamilies currentFamily;
    private SceneGroup currentGroup;
    #endregion
    #region PROPERTIES
    /// <summary>
    /// Only tags the type with the current family; it does not check that the scene is registered.
    /// </summary>
    public SceneData this[SceneTypes scene] => new SceneData { family = CurrentFamily, type = scene };
    public SceneFamilies CurrentFamily
    {
        get => currentFamily;
        // Throws KeyNotFoundException when the family was never added, leaving currentFamily
        // already set to the new value.
        set
        {
            currentFamily = value;
            currentGroup = families[currentFamily];
        }
    }


    public SceneData CurrentScene
    {
        get
        {
            string sceneAssetName = SceneManager.GetActiveScene().name;
            SceneTypes type = SceneTypes.Undefined;

            // Families are searched in dictionary order, and the first group holding the asset
            // name wins.
            foreach (var kv in families)
            {
                if (kv.Value.TryFind(sceneAssetName, out type))
                {
                    //enter family
                    CurrentFamily = kv.Key;
                    return new SceneData { family = kv.Key, type = type };
                }
            }

            // No registered scene matches the active one, so the family keeps the enum default and
            // the current family is unchanged.
            return new SceneData { type = SceneTypes.Undefined };
        }
    }
    #endregion
    #region METHODS
    /// <summary>
    /// Uses the current family's group; an unset family or an unregistered scene type throws
    /// KeyNotFoundException.
    /// </summary>
    public void Load(SceneTypes scene)
    {
        families[CurrentFamily].Load(scene);
    }

    public SceneAsyncLoader GetAsyncLoader(SceneTypes scene)
    {
        return families[CurrentFamily].GetAsyncLoader(scene);
    }

    /// <summary>
    /// Creates a family's group on its first scene; adding the same scene type twice to a family
    /// throws from Dictionary.Add.
    /// </summary>
    public void Add(SceneFamilies family, SceneTypes scene, UnitySceneData data)
    {
        if (!families.TryGetValue(family, out SceneGroup group))
        {
            group = new SceneGroup();
            families.Add(family, group);
        }

        group.Add(scene, data);
    }

    /// <summary>
    /// Clears the families but keeps currentFamily and currentGroup as they were.
    /// </summary>
    public void Clear() => families.Clear();

    #endregion
}
