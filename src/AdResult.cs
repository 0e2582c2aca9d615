/// <summary>
/// Outcome of an ad showing: it failed, was skipped, or finished.
/// </summary>
public enum AdResult
{
    Failed,
    Skipped,
    Finished
}
