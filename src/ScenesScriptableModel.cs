/*
 * An asset holding the game's scene families in a SceneFamilyCollection. It is stored through
 * Odin's OdinSerialize rather than Unity's own serializer.
 */
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

[CreateAssetMenu(fileName = "SceneModel", menuName = "Reventure/SceneModel")]
public class ScenesScriptableModel : SerializedScriptableObject
{
    [OdinSerialize]
    public SceneFamilyCollection scenes = new SceneFamilyCollection();
}
