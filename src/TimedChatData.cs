using UnityEngine;

/// <summary>
/// A bubble shown for a fixed number of seconds, then hidden.
/// </summary>
public class TimedChatData : ChatData
{
    private readonly float time;

    public TimedChatData(GameObject requester, float time, string text)
        : base(requester, text, true, ChatImportances.Undefined)
    {
        this.time = time;
    }

    public override float TimeReading => time;
}
