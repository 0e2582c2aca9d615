/*
 * Contract for the streaming chat service: channel and connection state, join and raffle settings,
 * the chat hero, emote requests and chat listeners.
 */
using System;
using System.Collections.Generic;
using TMPro;

public interface IStreamerService
{
    TMP_SpriteAsset SpriteAsset { get; set; }
    bool Available { get; }
    bool enabled { get; set; }
    string channelName { get; set; }
    bool allowOnlySuscribers { get; set; }
    /// <summary>
    /// When false, AlertUI clears the participants after each raffle, so everyone must join again.
    /// </summary>
    bool persistentJoin { get; set; }
    bool isConnected { get; }
    bool HasUserChating { get; }
    bool heroRepeat { get; set; }
    bool selectRandomSkin { get; }
    RaffleMode RaffleMode { get; set; }
    /// <summary>
    /// AlertUI sets this to the raffle winner and matches chat user names to it case-insensitively.
    /// </summary>
    string chatHero { get; set; }
    int RequestEmotes(List<EmoteData> emotes, Action onEmotesLoaded);
    bool IsRequestingAnyEmote(int lastRequestID, List<EmoteData> currentEmoteData);
    void AddEmotesToRequest(int requestId, List<EmoteData> emotes);
    void AddChatListener(Action<StreamChatMessage> listener);
    void JoinChannel(string channelToJoin);
    void SetSubscribersOnly(bool value);
}
