using I2.Loc;
using UnityEngine;

/// <summary>
/// A bubble with no reading time: it stays until it is hidden, and a hide request hides it at once.
/// </summary>
public class WithoutTimeReadingChatData : ChatData
{
    public WithoutTimeReadingChatData(GameObject requester, string text = "", bool hideAutomatically = false)
        : base(requester, text, hideAutomatically, ChatImportances.Undefined)
    {
    }

    public WithoutTimeReadingChatData(GameObject requester, LocalizedString text, bool hideAutomatically = false)
        : this(requester, KeyPrefix + text.mTerm, hideAutomatically)
    {
    }

    public override float TimeReading => 0;
}
