/// <summary>
/// Contract for sending ending-unlocked and first-time events, each call returning a bool.
/// </summary>
public interface IAnalyticsService
{
    bool SendEndingUnlockedEvent( AE_EndingUnlocked endingUnlocked );
    bool SendFTUXEvent( string id );
}
