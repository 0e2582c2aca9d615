/*
 * Picks a random localized default initial text.
 */
using UnityEngine;

public static class InitialTextDefaults
{
    private static readonly string DefaultTextsKeyBase = "ui/defaultinitialtexts/default{0}";
    private static readonly int initialDefault = 0;
    private static readonly int lastDefault = 5;

    /// <summary>
    /// Random.Range with int arguments excludes the maximum, so keys default0 to default4 are
    /// chosen and default5 never is.
    /// </summary>
    public static string GetRandomText() => Bridavia.Core.Get<ILocalizationService>().GetLocalizedString(
        string.Format(DefaultTextsKeyBase, Random.Range(initialDefault, lastDefault)));
}
