/*
 * Formats a dictionary for logging as braces around one tab-indented "key = value" line per entry;
 * an empty dictionary gives "{", a blank line, then "}".
 */
using System.Collections.Generic;
using System.Linq;

public static class DictionaryExtensions
{
    public static string ToDebugString<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
    {
        return "{\n" + string.Join("\n", dictionary.Select(kv => "\t" + kv.Key + " = " + kv.Value).ToArray()) + "\n}";
    }
}
