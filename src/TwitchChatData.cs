using UnityEngine;

/// <summary>
/// A stream chat message said by the hero: shown with its emotes, as a chat hero's bubble, for its
/// reading time.
/// </summary>
public class TwitchChatData : LinearCalulatedTimeReadingChatData
{
    private readonly StreamChatMessage chatMessage;

    public TwitchChatData(GameObject requester, StreamChatMessage chatMessage)
        : base(requester, chatMessage.message, importance: ChatImportances.ChatHero)
    {
        this.chatMessage = chatMessage;
    }

    public override bool IsTwitchMessage() => true;

    public override StreamChatMessage GetMessage() => chatMessage;
}
