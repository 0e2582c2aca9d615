/*
 * A chat bubble whose reading time is worked out from the length of its message, built from plain
 * text or from a localized term.
 */
using I2.Loc;
using UnityEngine;

/// <summary>
/// A bubble whose reading time grows with its text: baseTime plus timePerCharacter for each
/// character; e.g. 1 + 0.15 x 20 characters = 4 seconds.
/// </summary>
public class LinearCalulatedTimeReadingChatData : ChatData
{
    private readonly float baseTime;
    private readonly float timePerCharacter;

    public LinearCalulatedTimeReadingChatData(GameObject requester, string text, float baseTime = 1f, float timePerCharacter = 0.15f,
        bool hideAutomatically = true, ChatImportances importance = ChatImportances.Undefined)
        : base(requester, text, hideAutomatically, importance)
    {
        this.baseTime = baseTime;
        this.timePerCharacter = timePerCharacter;
    }

    /// <summary>
    /// Chains to the string constructor, passing KeyPrefix joined to the localized string's term
    /// name as the text.
    /// </summary>
    public LinearCalulatedTimeReadingChatData(GameObject requester, LocalizedString text, float baseTime = 1f, float timePerCharacter = 0.15f,
        bool hideAutomatically = true, ChatImportances importance = ChatImportances.Undefined)
        : this(requester, KeyPrefix + text.mTerm, baseTime, timePerCharacter, hideAutomatically, importance)
    {
    }

    /// <summary>
    /// Worked out on each read from Message as it is then; an empty message gives just baseTime.
    /// </summary>
    public override float TimeReading => baseTime + timePerCharacter * Message.Length;
}
