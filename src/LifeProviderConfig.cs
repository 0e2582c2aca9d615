/*
 * Asset holding whether the life service synchronizes at initialization, shown under an
 * editor-only header.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LifeProviderConfig", menuName = "Reventure/Services/Core/LifeProviderConfig", order = 0)]
public class LifeProviderConfig : ScriptableObject
{
    [Header("Editor only")]
    public bool synchronizeOnInitialization = true;
}
