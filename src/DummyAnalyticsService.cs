/// <summary>
/// Reports every event as not sent.
/// </summary>
public class DummyAnalyticsService : IAnalyticsService {
    public bool SendEndingUnlockedEvent(AE_EndingUnlocked endingUnlocked) => false;
    public bool SendFTUXEvent(string id) => false;
}
