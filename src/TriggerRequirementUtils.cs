/// <summary>
/// Helpers over trigger requirements.
/// </summary>
public static class TriggerRequirementUtils
{
    /// <summary>
    /// True when every requirement holds; a null or empty list holds.
    /// </summary>
    public static bool AllRestrictionsSatisfied(ITriggerRequirement[] requirements)
    {
        if (requirements == null)
            return true;

        foreach (var requirement in requirements)
        {
            if (!requirement.CheckRequirement())
                return false;
        }
        return true;
    }
}
