/*
 * Streamer service that connects the game to Twitch chat. Its settings live in the options
 * service, a TwitchBot wrapper owns the TwitchLib client, and a separate requester loads emote
 * sprites. The constructor attaches error, connection and bits handlers before connecting if the
 * stored flag is on. A connection completes in OnConnected, which turns the flag on, joins the
 * stored channel and raises the connection event. Integration errors turn it off. Changing enabled
 * or channelName leaves and joins channels on the live client.
 */
using System;
using System.Collections.Generic;
using Valmemex.Twitch;
using TMPro;
using TwitchLib.Client.Events;
using TwitchLib.Unity;
using UnityEngine;

public class TwitchService : IStreamerService
{
    /// <summary>
    /// Owns the TextMeshPro sprite asset exposed by SpriteAsset and tracks emote requests by ID.
    /// </summary>
    private readonly TwitchEmoteRequester emoteRequester = new TwitchEmoteRequester();

    /// <summary>
    /// Resolved through Core.Get on every access, like bot, which rereads integration.client each
    /// time.
    /// </summary>
    private IOptionsService options => Bridavia.Core.Get<IOptionsService>();
    private readonly TwitchBot integration = new TwitchBot();
    private Client bot => integration.client;
    public TMP_SpriteAsset SpriteAsset { get => emoteRequester.TMPSpriteAsset; set => emoteRequester.TMPSpriteAsset = value; }
    public bool Available => true;

    public bool allowOnlySuscribers { get => options.TwitchOnlySuscribers; set => options.TwitchOnlySuscribers = value; }
    public bool persistentJoin { get => options.TwitchPersistentJoin; set => options.TwitchPersistentJoin = value; }
    public bool selectRandomSkin => options.TwitchRandomSkin;
    public bool heroRepeat { get => options.TwitchHeroRepeat; set => options.TwitchHeroRepeat = value; }
    /// <summary>
    /// The setter stores the name and then raises E_StreamHeroChange, even when the name is
    /// unchanged.
    /// </summary>
    public string chatHero 
    { 
      get => options.TwitchChatHero;
      set
        {
            options.TwitchChatHero = value;
            Events.Trigger<E_StreamHeroChange>(new E_StreamHeroChange()
            {
                username = value
            });
        }
    }

    /// <summary>
    /// Acts only on a real change. Turning on while disconnected starts a connection and leaves the
    /// stored flag off until OnConnected runs. While connected, it stores the flag at once. Turning
    /// off leaves the channel, stores false and raises the connection event.
    /// </summary>
    public bool enabled
    {
        get => options.TwitchEnabled;
        set
        {
            if (value != options.TwitchEnabled)
            {
                if (value)
                {
                    SwitchToConnected();
                }
                else
                {
                    LeaveChannelAndDisable(value);
                }
            }
        }
    }

    /// <summary>
    /// Names are kept lowercase, so "AbC" is stored and joined as "abc".
    /// </summary>
    public string channelName
    {
        get => options.TwitchChannelName.ToLower();
        set
        {
            string newName = value.ToLower();

            // The old channel must be left before the option is overwritten, because the
            // channelName getter reads the stored option.
            if (ContainsJoinedChannel(channelName))
            {
                bot.LeaveChannel(channelName);
            }

            options.TwitchChannelName = newName;
            // Joins only if the client is connected and the service enabled; otherwise the name is
            // saved for OnConnected.
            JoinChannel(newName);
        }
    }

    public RaffleMode RaffleMode
    {
        get => options.TwitchRaffleMode;
        set
        {
            options.TwitchRaffleMode = value;
            // Stores the mode before raising E_RaffleModeChanged, so listeners reading RaffleMode
            // see the new value.
            Events.Trigger<E_RaffleModeChanged>(new E_RaffleModeChanged() { mode = value });
        }
    }

    public bool isConnected => bot.IsConnected;

    public TwitchService()
    {
        // Handlers are attached before connecting so the connection callback cannot be missed.
        SubscribeEvents();
        ConnectIfEnnabled();
    }

    /// <summary>
    /// True for any non-empty chat hero name.
    /// </summary>
    public bool HasUserChating => !string.IsNullOrEmpty(chatHero);

    /// <summary>
    /// Joins only while connected and enabled, and skips null or empty names.
    /// </summary>
    public void JoinChannel(string name)
    {
        if(bot.IsConnected && enabled && !string.IsNullOrEmpty(name))
        {
            bot.JoinChannel(name.ToLower());
        }
    }

    public int RequestEmotes(List<EmoteData> emotes, Action onEmotesLoaded)
    {
        return emoteRequester.RequestEmotes(emotes, onEmotesLoaded);
    }

    /// <summary>
    /// Negative IDs, such as the -1 from DummyStreamerService, mean no request and skip the
    /// requester.
    /// </summary>
    public bool IsRequestingAnyEmote(int requestId, List<EmoteData> emotes)
    {
        if (requestId < 0) return false;

        return emoteRequester.IsRequestingAnyEmote(requestId, emotes);
    }

    public void AddEmotesToRequest(int requestId, List<EmoteData> emotes)
    {
        emoteRequester.AddEmoteToRequest(requestId, emotes);
    }

    /// <summary>
    /// Each call adds a new wrapper that converts every incoming message; no reference to the
    /// wrapper is kept.
    /// </summary>
    public void AddChatListener(Action<StreamChatMessage> listener)
    {
        bot.OnMessageReceived += (object o, OnMessageReceivedArgs args) =>
        {
            listener(args.ToStreamChatMessage());
        };
    }

    public void SetSubscribersOnly(bool value)
    {
        allowOnlySuscribers = value;
    }

    #region PRIVATE

    /// <summary>
    /// The only caller passes false. The channel is left before the flag is stored, and then the
    /// connection event is raised.
    /// </summary>
    private void LeaveChannelAndDisable(bool value)
    {
        if (ContainsJoinedChannel(channelName)) bot.LeaveChannel(channelName);

        options.TwitchEnabled = value;
        TriggerTwitchConnection();
    }

    /// <summary>
    /// When connected, the flag is stored before JoinChannel because that method joins only while
    /// enabled.
    /// </summary>
    private void SwitchToConnected()
    {
        if (!bot.IsConnected)
        {
            integration.Connect();
        }
        else
        {
            options.TwitchEnabled = true;
            JoinChannel(channelName);
            TriggerTwitchConnection();
        }
    }

    /// <summary>
    /// Uses the flag stored from an earlier session, so the bot reconnects on startup when it was
    /// left on.
    /// </summary>
    private void ConnectIfEnnabled()
    {
        if (enabled)
        {
            integration.Connect();
        }
    }

    private void SubscribeEvents()
    {
        integration.onIntegrationError += OnIntegrationError;
        bot.OnConnected += OnConnected;
        bot.OnMessageReceived += TryTriggerBits;
    }

    /// <summary>
    /// When the flag was on, setting enabled to false leaves the channel, stores false and raises
    /// the connection event, and the explicit trigger raises it a second time. When the flag was
    /// still off during a connection attempt, the setter does nothing, so the explicit trigger is
    /// the only notice.
    /// </summary>
    private void OnIntegrationError(Exception e)
    {
        enabled = false;
        TriggerTwitchConnection();

        // The error event carries the exception, a fallback message and the localization key for
        // the connection error text.
        Events.Trigger(new E_StreamerModeError
        {
            exception = e,
            nonLocalizedMessage = "Connection error...",
            localizedMessageKey = StreamerConsts.LocalizationKeys.CONNECTION_ERROR_LOCALIZATION_KEY
        });
    }

    private void OnConnected(object sender, OnConnectedArgs e)
    {
        // The flag is set first, as JoinChannel joins only while enabled.
        options.TwitchEnabled = true;
        JoinChannel(channelName);
        TriggerTwitchConnection();
    }

    private void DebugLogMessage(object sender, OnMessageReceivedArgs e)
    {
        Debug.Log(e.ToStreamChatMessage().message);
    }
    /// <summary>
    /// Only cheer messages, with more than zero bits, raise E_OnBitsReceived with the user name and
    /// bit count.
    /// </summary>
    private void TryTriggerBits(object sender, OnMessageReceivedArgs e)
    {
        if (e.ChatMessage.Bits > 0)
        {
            Events.Trigger(new E_OnBitsReceived
            {
                username = e.ChatMessage.Username,
                bitsUsed = e.ChatMessage.Bits
            });
        }
    }

    /// <summary>
    /// Exact, case-sensitive comparison against each joined channel; callers pass the lowercase
    /// stored name.
    /// </summary>
    private bool ContainsJoinedChannel(string channelName)
    {
        bool containsChannel = false;

        for (int i = 0; i < bot.JoinedChannels.Count; i++)
        {
            if (bot.JoinedChannels[i].Channel == channelName)
            {
                containsChannel = true;
                break;
            }
        }

        return containsChannel;
    }

    /// <summary>
    /// Reads enabled at call time, so the event reports the stored flag rather than the client's
    /// connection state.
    /// </summary>
    void TriggerTwitchConnection() => Bridavia.Core.Get<IEventService>().Trigger(new E_StreamerModeConnection { connected = enabled });
    #endregion
}
