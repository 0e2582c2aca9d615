/*
 * Serializable settings for one ending. Its localized title, narration, hint and next-intro text
 * are fetched from the localization service the first time any of them is read. That first fetch
 * also subscribes to the service's localize event, so the strings refresh when it fires.
 * ForceRefreshStrings fetches or refreshes them at once.
 */
using System;
using UnityEngine;

[Serializable]
public class EndingData
{
    /// <summary>
    /// Shared by all endings and fetched once from Bridavia.Core on the first string request.
    /// </summary>
    static ILocalizationService localization;
    EndingStrings endingStrings;

    public bool enabled = false;
    public EndingTypes endingType;

    public HeroSkinTypes skinToChange;
    public ChangeSkinModes changeSkinMode;
    public bool overrideName;

    public Sprite endingPic;
    public Texture LutTexture;

    public int priority = 10000;
    public string keyToRenameOnNextRun = "";

    public int amountOfDaysPassed = 1;
    public int progressionValue = 1;

    public float animationDelay = 5f;

    int endingId => (int)endingType;

    public string Title
    {
        get
        {
            GetEndingStringsIfNull();
            return endingStrings.title;
        }
    }

    public string Narration
    {
        get
        {
            GetEndingStringsIfNull();
            return endingStrings.narration;
        }
    }

    public string Hint
    {
        get
        {
            GetEndingStringsIfNull();
            return endingStrings.hint;
        }
    }

    public string NextIntroText
    {
        get
        {
            GetEndingStringsIfNull();
            return endingStrings.nextItroText;
        }
    }

    public void ForceRefreshStrings()
    {
        if (endingStrings == null)
            GetEndingStrings();
        else
            RefreshStrings();
    }

    void GetEndingStringsIfNull()
    {
        if (endingStrings == null)
            GetEndingStrings();
    }

    void GetEndingStrings()
    {
        if (localization == null)
            localization = Bridavia.Core.Get<ILocalizationService>();

        RefreshStrings();
        // Subscribed only on the first fetch, since later reads find endingStrings set.
        // ForceRefreshStrings with strings already present refreshes without subscribing again.
        localization.onLocalizeEvent += RefreshStrings;
    }

    void RefreshStrings()
    {
        endingStrings = localization.GetEndingString(endingType);
    }
}
