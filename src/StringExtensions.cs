public static class StringExtensions
{
    /// <summary>
    /// "someone" becomes "Someone"; an empty string stays empty.
    /// </summary>
    public static string FirstCharToUpper(this string text)
    {
        if (string.IsNullOrEmpty(text)) return text;
        return char.ToUpper(text[0]) + text.Substring(1);
    }
}
