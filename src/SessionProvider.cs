/*
 * Keeps session state in memory: which endings and hints the player has seen, whether intro text
 * was read, the respawn checkpoint and used respawn ids, and counters for runs and consecutive
 * respawn uses. The constructor seeds the ending flags from the progression service. It reseeds
 * them whenever progression loads again, which also zeroes Runs and the last-ending-viewed flag.
 * Ending lookups index the dictionary directly, so only EndingTypes.None and the endings from
 * GetAllEndings are valid keys; any other key throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Linq;
using I2.Loc;

public class SessionProvider : ISessionService
{
    #region Nested classes

    private class EndingSessionData
    {
        public bool discovered;
        public bool initialTextReaded;
        public bool hintDiscovered;
    }

    #endregion

    private RespawnState respawn;

    private int consecutiveUses;

    private bool lastEndingViewedIsUnlocked;

    private readonly Dictionary<EndingTypes,EndingSessionData> endingSessionData = new Dictionary<EndingTypes, EndingSessionData>();

    #region Runtime flags

    private HashSet<int> respawnsUsed = new HashSet<int>();

    #endregion

    #region Public properties

    public int RespawnConsecutiveUses { get; private set; }
    public int Runs {get; private set;}

    #endregion

    #region Lazy inits

    private IProgressionService progression;

    private ISceneService _scenes;
    private ISceneService scenes
    {
        get
        {
            if (_scenes == null)
            {
                _scenes = Bridavia.Core.Get<ISceneService>();
            }
            return _scenes;
        }
    }

    #endregion

    public SessionProvider()
    {
        progression = Bridavia.Core.Get<IProgressionService>();

        InitializeData();

        progression.onProgressionLoaded += InitializeData;
    }

    private void InitializeData()
    {
        // None gets an entry with every flag false, so lookups for it do not throw.
        endingSessionData[EndingTypes.None] = new EndingSessionData();
        foreach (EndingData endingData in progression.GetAllEndings())
        {
            var ending = endingData.endingType;
            bool discovered = progression.IsEndingUnlocked(ending);
            // An ending unlocked in the last run counts as unread, so its intro shows once more;
            // an ending discovered earlier counts as read.
            endingSessionData[ending] = new EndingSessionData
            {
                discovered = discovered,
                hintDiscovered = progression.HasHint(ending),
                initialTextReaded = discovered && progression.EndingUnlockedInLastRun.endingType != ending
            };
        }

        lastEndingViewedIsUnlocked = false;

        ResetRunCounter();
    }

    private void ResetRunCounter() {
        Runs = 0;
    }

    public void LastEndingViewedIsUnlocked(bool value)
    {
        lastEndingViewedIsUnlocked = value;
    }


    #region Initial text
    public bool IsInitialTextReaded(EndingTypes ending)
    {
         
        return endingSessionData[ending].initialTextReaded;
    }

    public void SetCinematicTextReaded(EndingTypes ending)
    {
        endingSessionData[ending].initialTextReaded = true;
    }

    public string GetCinematicText()
    {
        var endingType = progression.EndingUnlockedInLastRun.endingType;

        // Random default text is chosen only when the last-run ending's intro was read, the last
        // viewed ending was unlocked and the previous scene is the main ending scene; otherwise
        // the last-run ending's next intro text is returned.
        if(IsInitialTextReaded(endingType) && lastEndingViewedIsUnlocked)
        {
            if (scenes.PreviousScene.HasSame(SceneTypes.Ending, SceneFamilies.Main))
            {
                return InitialTextDefaults.GetRandomText();
            }
        }

        return progression.EndingUnlockedInLastRun.NextIntroText;
    }
    #endregion

    #region Endings

    public bool IsDiscovered(EndingTypes ending)
    {
        return endingSessionData[ending].discovered;
    }

    public bool HasAllEndingsUnlockedDiscovered()
    {
        // Fetches the progression service again instead of using the cached field, and throws if
        // an unlocked ending has no session entry.
        return Bridavia.Core.Get<IProgressionService>().UnlockedEndings.All(ending => endingSessionData[ending].discovered);   
    }

    public void SetDiscovered(EndingTypes ending)
    {
        endingSessionData[ending].discovered = true;
        // Discovering an ending also marks its hint discovered.
        endingSessionData[ending].hintDiscovered = true;
    }

    public bool IsHintDiscovered(EndingTypes ending)
    {
        return endingSessionData[ending].hintDiscovered;
    }

    public void SetHintDiscovered(EndingTypes ending)
    {
        endingSessionData[ending].hintDiscovered = true;
    }

    #endregion

    #region Respawn

    public RespawnState GetRespawn()
    {
        return respawn;
    }

    public void SetRespawn(RespawnState respawn)
    {
        this.respawn = respawn;
    }

    public void ResetRespawnData()
    {
        // Clears both the checkpoint and the used ids, while RemoveRespawn clears only the
        // checkpoint.
        RemoveRespawn();

        respawnsUsed.Clear();
    }

    public bool HasRespawn()
    {
        return respawn != null;
    }

    public bool IsRespawnUsed(int id)
    {
        return respawnsUsed.Contains(id);
    }

    public void SetRespawnUsed(int id)
    {
        respawnsUsed.Add(id);
    }

    public void RemoveRespawn()
    {
        respawn = null;
    }

    public List<int> GetRespawnsUsed()
    {
        // Returns a copy, so callers cannot change the used set.
        return new List<int>(respawnsUsed);
    }

    public void IncreaseRespawnUses()
    {
        RespawnConsecutiveUses++;
    }

    public void ResetRespawnUses()
    {
        RespawnConsecutiveUses = 0;
    }

    #endregion

    public void AddRun()
    {
        Runs++;
    }
}
