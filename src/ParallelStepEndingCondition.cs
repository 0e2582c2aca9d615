/// <summary>
/// Names when a parallel step ends; Undefined is zero, the unset default.
/// </summary>
public enum ParallelStepEndingCondition
{
    Undefined,
    All,
    Any,
    TriggerOnly,
}
