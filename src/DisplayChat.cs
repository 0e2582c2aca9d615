/*
 * A trigger zone that shows a chat message through ChatManager when the hero enters, and hides it
 * when the hero leaves or the zone is disabled or destroyed. The ChatData is built on the first
 * display and then cached. GetChatData picks its kind from playOnce and overridePlayOnceTime, and
 * GetString, which subclasses may override, supplies its text. Setting TextToDisplay updates the
 * cached message in place, while setting chatData to null forces a rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using I2.Loc;

public class DisplayChat : SerializedMonoBehaviour
{
    [TextArea]
    public string textToDisplay;

    public LocalizedString localizedString;

    bool visible;

    public AudioSource audioSource;
    public GameObject speaker;

    public List<ITriggerRequirement> chatRequirements;

    public bool playOnce;
    public float overridePlayOnceTime;
    public bool useString;
    public System.Action onLocalizationChange;
    protected ChatData chatData;
    /// <summary>
    /// Counts displays; with playOnce set, the zone displays only while this is zero.
    /// </summary>
    int numberOfPlays;

    public string TextToDisplay {
        get { return textToDisplay; }
        set {
            textToDisplay = value;
            RefreshChatDataString();
        }
    }

    void RefreshChatDataString() 
    {
        if (chatData!=null) 
        {
            chatData.Message = textToDisplay;
        }
    }

    ChatData GetChatData()
    {
        if (chatData == null)
        {
            // With playOnce, an overridePlayOnceTime above zero gives a TimedChatData with that
            // time. Zero or less falls back to LinearCalulatedTimeReadingChatData. Without
            // playOnce, a WithoutTimeReadingChatData is used.
            if (playOnce)
            {
                if (overridePlayOnceTime > 0)
                {
                    chatData = new TimedChatData(GetRequester(), overridePlayOnceTime, GetString());
                }
                else
                {
                    chatData = new LinearCalulatedTimeReadingChatData(GetRequester(), GetString());
                }
            }
            else
            {
                chatData = new WithoutTimeReadingChatData(GetRequester(), GetString());
            }

            chatData.onLocalizeEvent = onLocalizationChange;
        }
        return chatData;
    }

    protected virtual string GetString() 
    {
        if (!useString) 
        {
            // The localized path returns the term prefixed with ChatData.KeyPrefix, so the chat
            // data gets a key rather than finished text.
            return ChatData.KeyPrefix + localizedString.mTerm;
        } else {
            return textToDisplay;
        }
    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        // The Hero must be on the colliding object itself. Chat must be enabled, no message from
        // this zone already visible, and every requirement met.
        if (collision.GetComponent<Hero>() != null && ChatManager.Enabled && !visible && FullfillsRequirements())
        {
            if (!playOnce)
            {
                DisplayDialog();
            }
            else
            {
                if (numberOfPlays <= 0)
                {
                    DisplayDialog();
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (visible && collision.GetComponent<Hero>() != null)
        {
            visible = false;
            HideMessage();
        }
    }

    void OnDisable()
    {
        HideMessage();
    }

    void OnDestroy() {
        HideMessage(); 
    }

    bool FullfillsRequirements()
    {
        // A null list means no requirements; an empty list also passes, since the loop never sets
        // false.
        if (chatRequirements == null)
        {
            return true;
        }

        bool fullfill = true;

        foreach (var requirement in chatRequirements)
        {
            if (!requirement.CheckRequirement())
            {
                fullfill = false;
                break;
            }
        }

        return fullfill;
    }

    void DisplayDialog()
    {
        numberOfPlays++;

        visible = true;

        ChatManager.DisplayMessage(GetChatData());

        if (audioSource != null)
        {
            audioSource.Play();
        }
    }

    GameObject GetRequester()
    {
        return speaker != null ? speaker : gameObject;
    }

    void HideMessage() 
    {
        // The message is hidden only if it was built and its importance is at or below Signpost.
        // The cached data is what gets passed, since chatData is not null.
        if (chatData != null && chatData.importance <= ChatImportances.Signpost) {
            ChatManager.HideMessage(GetChatData()); 
        }
    }
}
