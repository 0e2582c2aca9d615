using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A chat bubble for ChatManager: who says it, what, how important it is and how long it must stay
/// up to be read. A message that starts with KeyPrefix is a localization term, translated each time
/// Message is read, so a shown bubble follows language changes.
/// </summary>
public abstract class ChatData : ITwitchChat
{
    public const string KeyPrefix = "term:";

    public GameObject Requester { get; }
    public bool hideAutomatically;
    public ChatImportances importance;
    public Action onLocalizeEvent;

    private string message;

    protected ChatData(GameObject requester, string message, bool hideAutomatically, ChatImportances importance)
    {
        Requester = requester;
        this.message = message ?? "";
        this.hideAutomatically = hideAutomatically;
        this.importance = importance;
    }

    public string Message
    {
        get
        {
            if (message.StartsWith(KeyPrefix))
                return Bridavia.Core.Get<ILocalizationService>().GetLocalizedString(message.Substring(KeyPrefix.Length));
            return message;
        }
        set { message = value ?? ""; }
    }

    /// <summary>
    /// Seconds the bubble needs to be read; a bubble that hides automatically goes after them.
    /// </summary>
    public abstract float TimeReading { get; }

    public virtual bool IsTwitchMessage() => false;

    public virtual StreamChatMessage GetMessage() => new StreamChatMessage { message = Message, emoteData = new List<EmoteData>() };

    /// <summary>
    /// Two bubbles are the same when they are of one kind and say the same thing, for the same
    /// speaker, with the same importance.
    /// </summary>
    public override bool Equals(object obj)
    {
        return obj is ChatData other && GetType() == other.GetType() && Requester == other.Requester
            && message == other.message && importance == other.importance;
    }

    public override int GetHashCode() => message.GetHashCode();
}
