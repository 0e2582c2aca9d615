/*
 * Streamer service that is never available: each property reads a fixed value, each setter
 * discards its input, and each method does nothing or returns a not-found result.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class DummyStreamerService : IStreamerService
{
    /// <summary>
    /// Created once per type load and shared by every instance, so SpriteAsset always returns the
    /// same empty sprite asset.
    /// </summary>
    private static readonly TMP_SpriteAsset dummySpriteAsset = ScriptableObject.CreateInstance<TMP_SpriteAsset>();

    /// <summary>
    /// The setter only overwrites its own value parameter, so assigning a sprite asset has no
    /// effect and reads keep returning the shared one.
    /// </summary>
    public TMP_SpriteAsset SpriteAsset { get => dummySpriteAsset; set => value = dummySpriteAsset; }

    public bool Available => false;
    /// <summary>
    /// These setters follow the same pattern: assigning to value changes nothing, so reads always
    /// give false or an empty string.
    /// </summary>
    public bool enabled { get => false; set => value = false; }
    public string channelName { get => ""; set => value = ""; }
    public string chatHero { get => ""; set => value = ""; }
    public bool allowOnlySuscribers { get => false; set => value = false; }
    public bool persistentJoin { get => false; set => value = false; }
    public bool HasUserChating { get => false; set => value = false; }
    public bool heroRepeat { get => false; set => value = false; }
    public bool selectRandomSkin => false;
    public RaffleMode RaffleMode { get => RaffleMode.Random; set => value = RaffleMode.Random; }
    public bool isConnected => false;
    public bool eventsConnected => false;

    /// <summary>
    /// Always false, so callers never wait on an emote request here.
    /// </summary>
    public bool IsRequestingAnyEmote(int lastRequestID, List<EmoteData> currentEmoteData)
    {
        return false;
    }

    /// <summary>
    /// Returns -1, the request ID that TwitchService.IsRequestingAnyEmote treats as no request;
    /// onEmotesLoaded is never invoked.
    /// </summary>
    public int RequestEmotes(List<EmoteData> emotes, Action onEmotesLoaded)
    {
        return -1;
    }
    public void AddChatListener(Action<StreamChatMessage> listener) { }

    public void AddEmotesToRequest(int requestId, List<EmoteData> emotes)
    {

    }

    public void JoinChannel(string channelToJoin) { }
    public void SetSubscribersOnly(bool value) {}

    public void TryToJoinChannel()
    {
        
    }

    public void AuthenticateNewUser() { }
    public void DisconnectCurrentUser() { }
}
