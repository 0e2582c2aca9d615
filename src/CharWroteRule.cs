using System;
using System.Collections.Generic;

/// <summary>
/// A pause the TextWriter makes after typing a character: the larger timeSpeed, the shorter the
/// pause. It is skipped when the next character is one of ignoreRuleIfNext.
/// </summary>
[Serializable]
public class CharWroteRule
{
    public char character;
    public float timeSpeed = 1f;
    public List<char> ignoreRuleIfNext = new List<char>();
}
