/// <summary>
/// Analytics event kinds, plus the data recorded when an ending unlocks.
/// </summary>
public enum AnalyticsEvents
{
    EndingUnlocked,
    FTUX,
    PlayerStatus
}

public struct AE_EndingUnlocked
{
    public EndingTypes endingType;
    public int endingsUnlocked;
    public int itemsObtained;
    public float playingTime;
}
