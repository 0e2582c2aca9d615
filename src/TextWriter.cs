using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Types a text into a text holder one character at a time, as a coroutine. After a character that
/// has a rule it pauses pauseTime divided by the rule's timeSpeed, unless the next character is one
/// the rule ignores (as the '0' after the '.' of "1.0").
/// </summary>
public class TextWriter
{
    private readonly TMP_Text textHolder;
    private readonly CharWroteRule[] rules;
    private readonly float charactersPerSecond;
    private readonly float pauseTime;

    public TextWriter(TMP_Text textHolder, CharWroteRule[] rules, float charactersPerSecond, float pauseTime)
    {
        this.textHolder = textHolder;
        this.rules = rules;
        this.charactersPerSecond = charactersPerSecond;
        this.pauseTime = pauseTime;
    }

    /// <summary>
    /// Characters come at charactersPerSecond, or faster when that is needed to type them all
    /// within maxTime seconds; the pauses of the rules come on top.
    /// </summary>
    public IEnumerator WriteText(string text, float maxTime)
    {
        float interval = Mathf.Min(1f / charactersPerSecond, maxTime / Mathf.Max(1, text.Length));
        textHolder.text = "";

        for (int i = 0; i < text.Length; i++)
        {
            textHolder.text = text.Substring(0, i + 1);
            yield return new WaitForSeconds(interval + PauseAfter(text, i));
        }
    }

    private float PauseAfter(string text, int index)
    {
        foreach (CharWroteRule rule in rules)
        {
            bool ignored = index + 1 < text.Length && rule.ignoreRuleIfNext.Contains(text[index + 1]);
            if (rule.character == text[index] && !ignored)
                return pauseTime / rule.timeSpeed;
        }

        return 0f;
    }
}
