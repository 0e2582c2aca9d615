/*
 * Fills two loading screen labels from progression data. One shows the in-game time the last run
 * covered. The other shows a player percentage looked up from the unlocked endings count. Services
 * are fetched in Awake and read in Start, so both labels are set once. With no unlocked endings,
 * the time label is emptied and the percentage label shows the loading text instead.
 */
using I2.Loc;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class LoadingInformationController : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI timeInLastRun;
    [SerializeField] private TextMeshProUGUI playersEndingsUnlockedPercentage;
    [SerializeField] private Color percentageColor;
    [SerializeField] LocalizedString endingRepeatedTimeKey;
    [SerializeField] LocalizedString playersPercentageKey;
    [SerializeField] LocalizedString timePassedKey;
    [SerializeField] LocalizedString yearsLaterKey;
    [SerializeField] LocalizedString monthsLaterKey;
    [SerializeField] LocalizedString weeksLaterKey;
    [SerializeField] LocalizedString daysLaterKey;
    [SerializeField] LocalizedString noDaysKey;
    private const string loadingKey = "ui/loading/loading";
    IProgressionService progression;
    ISessionService session;
    ISceneService sceneService;
    private void Awake()
    {
        progression = Bridavia.Core.Get<IProgressionService>();
        session = Bridavia.Core.Get<ISessionService>();
        sceneService = Bridavia.Core.Get<ISceneService>();
    }
  
    private void Start()
    {
        SetStrings();
    }

    private void SetStrings()
    {
        SetTimeInLastRunString();
        SetPlayersPercentaje();
    }

    private void SetPlayersPercentaje()
    {
        // The value is rounded to two decimals, and a decimal comma from the current culture
        // becomes a point. For example, 12.3456 gives "12.35" in either culture.
        var roundedPercentage = Math.Round(Bridavia.Core.Get<IStatisticService>().PlayersEndingsUnlockedPercentage(progression.UnlockedEndingsCount),2).ToString().Replace(',','.');
        // The value is wrapped in a rich text color tag built from percentageColor's RGB hex, so
        // alpha is ignored.
        var percentage = $"<color=#{ColorUtility.ToHtmlStringRGB(percentageColor)}>{roundedPercentage}%</color>";
        if(progression.UnlockedEndingsCount == 0)
        {
            playersEndingsUnlockedPercentage.text = LocalizationManager.GetTranslation(loadingKey);
        }
        else
        {
            playersEndingsUnlockedPercentage.text = string.Format((string)playersPercentageKey, percentage);

        }
    }

    private void SetTimeInLastRunString()
    {

         
        if (progression.UnlockedEndingsCount == 0)
        {
            timeInLastRun.text = "";

        }
        else
        {
            // The repeated-ending text is used only when the initial text for the last run's
            // ending type was read and the previous scene is a Main-family Ending scene. Otherwise
            // the days passed are shown.
            if (session.IsInitialTextReaded(progression.EndingUnlockedInLastRun.endingType) && GetSceneCondition())
            {
                timeInLastRun.text = (string)endingRepeatedTimeKey;
            }

            else
            {
                timeInLastRun.text = InsideGameTime.MinimizedDaysString(progression.EndingUnlockedInLastRun.amountOfDaysPassed, new TimeStrings()
                {
                    years = yearsLaterKey,
                    months = monthsLaterKey,
                    weeks = weeksLaterKey,
                    days = daysLaterKey,
                    noTimePassed = noDaysKey
                });
            }

        }

    }
    private bool GetSceneCondition()
    {
        return sceneService.PreviousScene.HasSame(SceneTypes.Ending, SceneFamilies.Main);
    }
}
