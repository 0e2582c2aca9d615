/// <summary>
/// Payload naming the milestone type that was achieved.
/// </summary>
public struct E_MilestoneAchieved
{
    public MilestoneTypes milestone;
}
