/*
 * Identifies a scene by family and type, and uses both fields for equality and hashing.
 */
using System;

[Serializable]
public struct SceneData
{
    public SceneFamilies family;
    public SceneTypes type;

    /// <summary>
    /// Undefined leaves family at its default enum value.
    /// </summary>
    public static SceneData Undefined => new SceneData
    {
        type = SceneTypes.Undefined
    };

    public bool IsUndefined => type == SceneTypes.Undefined;

    /// <summary>
    /// family defaults to Main, so HasSame(type) is false for the same type in any other family.
    /// </summary>
    public bool HasSame(SceneTypes scene, SceneFamilies family = SceneFamilies.Main)
    {
        return family == this.family && scene == type;
    }

    public override bool Equals(object obj)
    {
        if(obj is not SceneData other)
        {
            return false;
        }

        return family == other.family && type == other.type;
    }

    public override int GetHashCode()
    {
        // Both fields feed the hash, so values that are equal under Equals hash alike.
        var hashCode = -389269282;
        hashCode = hashCode * -1521134295 + family.GetHashCode();
        hashCode = hashCode * -1521134295 + type.GetHashCode();
        return hashCode;
    }
}
