using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;

/// <summary>
/// Writes a stream chat message into the text beside it, drawing each emote from the streamer's emote
/// sprite asset. An emote still loading, or that could not be loaded, is written as its name; the
/// text is written again when the requested emotes are loaded.
/// </summary>
[RequireComponent(typeof(TextMeshProUGUI))]
public class TwitchEmoteText : MonoBehaviour
{
    private StreamChatMessage message;
    private int requestId = -1;

    public void SetTextWithEmotes(StreamChatMessage chatMessage)
    {
        var streamer = Bridavia.Core.Get<IStreamerService>();
        var emotes = chatMessage.emoteData ?? new List<EmoteData>();
        // A request still loading for the previous message takes the new emotes too, so one callback
        // writes the text once all are in.
        if (message.emoteData != null && streamer.IsRequestingAnyEmote(requestId, message.emoteData))
            streamer.AddEmotesToRequest(requestId, emotes);
        else
            requestId = streamer.RequestEmotes(emotes, Refresh);

        message = chatMessage;
        message.emoteData = emotes;
        Refresh();
    }

    private void Refresh()
    {
        if (this == null)
            return;

        var spriteAsset = Bridavia.Core.Get<IStreamerService>().SpriteAsset;
        var emotes = new List<EmoteData>(message.emoteData);
        emotes.Sort((a, b) => a.startIndex.CompareTo(b.startIndex));

        var builder = new StringBuilder();
        int next = 0;
        foreach (var emote in emotes)
        {
            builder.Append(message.message, next, emote.startIndex - next);
            bool loaded = spriteAsset != null && spriteAsset.fallbackSpriteAssets.Exists(asset => asset.name == emote.id.ToString());
            builder.Append(loaded ? "<sprite=\"" + emote.id + "\" index=0>" : emote.name);
            next = emote.endIndex + 1;
        }
        builder.Append(message.message.Substring(next));

        var text = GetComponent<TextMeshProUGUI>();
        text.spriteAsset = spriteAsset;
        text.text = builder.ToString();
    }
}
