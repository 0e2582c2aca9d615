/// <summary>
/// Summary fields for a save slot, including whether it is empty.
/// </summary>
public struct ProgressionData
{
    public int slot;
    public bool empty;
    public string time;
    public float progressionProportion;
    public bool hasAllEndings;
    public string heroName;
}
