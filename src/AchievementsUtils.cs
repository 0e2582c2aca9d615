/*
 * Builds an achievement ID from an ending: the ending's name in upper snake case, after an ACH_
 * prefix.
 */
using Proto;

public static class AchievementsUtils
{
    public static string ToAchievementID(EndingTypes ending)
    {
        // ToUpper follows the current culture and can produce a dotted capital İ, so it is mapped
        // back to plain I.
        return $"ACH_{ending.ToString().ToSnakeCase().ToUpper().Replace('İ', 'I')}";
    }
}
