using Rewired;
using System;
using UnityEngine;

/// <summary>
/// Whether chat viewers can currently enter the raffle.
/// </summary>
public enum RaffleState
{
    Closed,Open
}

public enum RaffleMode
{
    Random,First,Currency
}

/// <summary>
/// The streamer mode's chat panel. Viewers who write the join command are listed in the hero lists
/// (subscribers only, when so set); Raffle picks the chat hero among them by the raffle mode; and
/// what the chat hero writes is said by the hero in a chat bubble.
/// </summary>
public class AlertUI : MonoBehaviour
{
    public const string JOIN_COMMAND = "!join";

    [SerializeField]
    private RaffleParticipants participants = new RaffleParticipants();

    private IStreamerService streamer;

    private void Awake()
    {
        streamer = Bridavia.Core.Get<IStreamerService>();
        participants.Init();
        streamer.AddChatListener(OnChatMessage);
    }

    /// <summary>
    /// Picks the chat hero; unless joins are persistent, everyone has to join again for the next one.
    /// </summary>
    public void Raffle()
    {
        if (participants.TryPickOne(out string winner))
            streamer.chatHero = winner;
        if (!streamer.persistentJoin)
            participants.Clear();
        UpdateJoinedHeroes();
    }

    private void OnChatMessage(StreamChatMessage message)
    {
        // The service keeps its listeners for good, so a panel already destroyed ignores the chat.
        if (this == null)
            return;

        if (string.Equals(message.userName, streamer.chatHero, StringComparison.OrdinalIgnoreCase))
        {
            if (Hero.instance != null)
                ChatManager.DisplayMessage(new TwitchChatData(Hero.instance.gameObject, message));
        }
        else if (message.message.Trim() == JOIN_COMMAND && (!streamer.allowOnlySuscribers || message.isSubscriber) && participants.TryAdd(message))
        {
            UpdateJoinedHeroes();
        }
    }

    private void UpdateJoinedHeroes()
    {
        Events.Trigger(new E_UpdateJoinedHeroes { joinedHeroes = participants.ColouredNames });
    }
}
