using UnityEngine;

/// <summary>
/// The levels of a volume option: the mixer volume, in decibels, of each level from the lowest to
/// the highest.
/// </summary>
[CreateAssetMenu(fileName = "New Option Number Levels", menuName = "Reventure/Option Number Levels")]
public class OptionNumberLevelsData : ScriptableObject
{
    public float[] levels;
}
