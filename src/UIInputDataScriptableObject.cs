/*
 * Asset, created from the editor menu, that wraps a single UIInputData value.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "UIInputData", menuName = "Reventure/Default UIInputData")]
public class UIInputDataScriptableObject : ScriptableObject
{
    #region FIELDS

    public UIInputData data;

    #endregion
}
