/*
 * A chat message with the sender's name and colour, emotes, and mod and subscriber flags.
 */
using System.Collections.Generic;

public struct StreamChatMessage
{
    public string message;
    public string channelName;
    public string userName;
    public string userNameColor;
    public List<EmoteData> emoteData;
    public bool isMod;
    public bool isSubscriber;
}
