/*
 * Extension methods that turn a TwitchLib chat message into the game's StreamChatMessage, copying
 * user, color, channel, text, moderator and subscriber flags and converting each emote in the
 * message into an EmoteData.
 */
using System.Collections.Generic;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;
using TwitchLib.Client.Models.EmoteSet;

public static class TwitchExtensions
{
    public static StreamChatMessage ToStreamChatMessage(this OnMessageReceivedArgs args)
    {
        ChatMessage chatMessage = args.ChatMessage;
        return new StreamChatMessage
        {
            userName = chatMessage.Username,
            userNameColor = chatMessage.ColorHex,
            channelName = chatMessage.Channel,
            message = chatMessage.Message,
            isMod = chatMessage.IsModerator,
            isSubscriber = chatMessage.IsSubscriber,
            emoteData = GetEmotes(chatMessage)
        };
    }

    /// <summary>
    /// Copies the emote's ID, character span, name and image URL field by field.
    /// </summary>
    public static EmoteData ToEmoteData(this Emote emote)
    {
        return new EmoteData()
        {
            id = emote.Id,
            startIndex = emote.StartIndex,
            endIndex = emote.EndIndex,
            name = emote.Name,
            imageUrl= emote.ImageUrl
        };
    }

    /// <summary>
    /// Keeps the emote order of the message and returns an empty list, not null, when the message
    /// has no emotes.
    /// </summary>
    static List<EmoteData> GetEmotes(ChatMessage chatMessage)
    {
        var emotes = chatMessage.EmoteSet.Emotes;
        var emoteDatas = new List<EmoteData>();

        for (int i = 0; i < emotes.Count; i++)
        {
            emoteDatas.Add(emotes[i].ToEmoteData());
        }

        return emoteDatas;
    }
}
