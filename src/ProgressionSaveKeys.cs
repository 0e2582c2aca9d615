/// <summary>
/// Constant key strings for saved progression entries, covering endings, proto endings, milestones,
/// hints, the time-attack flag and play time.
/// </summary>
public static class ProgressionSaveKeys
{
	public const string UNLOCKED_ENDINGS = "unlockedEndingsList";
    public const string UNLOCKED_PROTOENDINGS = "unlockedProtoEndingsList";
    public const string UNLOCKED_MILESTONE = "unlockedMilestoneList";
    public const string ENDING_UNLOCKED_IN_LAST_RUN = "EndingUnlockedInLastRun";
	public const string LAST_HINT_INDEX = "LastHintIndex";
    public const string HINTS_COLLECTED = "HintsCollected";
    public const string TIME_ATTACK_FLAG = "TimeAttack";
    public const string TIME_PLAYING = "TimePlaying";
}
