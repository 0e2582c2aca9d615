using System;
using System.Linq;
using Bridavia;
using I2.Loc;

/// <summary>
/// The localization service over I2 Localization. Languages are named by code; terms are read in the
/// current language, with "{[hero]}"-style parameters filled from the renamable character names;
/// a language change or Refresh re-localizes the texts and reaches onLocalizeEvent. Ending, item
/// and camera-zone texts live under "endings/&lt;ending&gt;/...", "items/&lt;item&gt;" and
/// "camerazones/&lt;zone&gt;" (lower case).
/// </summary>
public class LocalizationProvider : ILocalizationService, ILocalizationParamsManager
{
    public event Action onLocalizeEvent;

    public LocalizationProvider()
    {
        LocalizationManager.OnLocalizeEvent += () => onLocalizeEvent?.Invoke();
        LocalizationManager.ParamManagers.Add(this);
    }

    public bool Monolanguage => LocalizationManager.GetAllLanguagesCode().Count <= 1;

    /// <summary>
    /// Whether a language was set (the saved choice at start, or a new one) since the game started.
    /// </summary>
    public bool IsLanguageSelected { get; private set; }

    public string CurrentLanguage
    {
        get => LocalizationManager.CurrentLanguageCode;
        set
        {
            IsLanguageSelected = true;
            LocalizationManager.CurrentLanguageCode = value;
        }
    }

    public EndingStrings GetEndingString(EndingTypes ending)
    {
        string key = "endings/" + ending.ToString().ToLower() + "/";
        return new EndingStrings
        {
            title = GetLocalizedString(key + "title"),
            narration = GetLocalizedString(key + "narration"),
            hint = GetLocalizedString(key + "hint"),
            nextItroText = GetLocalizedString(key + "nextintrotext"),
        };
    }

    public string GetLocalizedCameraZone(string name) => GetLocalizedString("camerazones/" + name.ToLower());
    public string GetLocalizedItem(ItemTypes item) => GetLocalizedString("items/" + item.ToString().ToLower());
    public string GetLocalizedString(string key) => LocalizationManager.GetTranslation(key);
    public string[] GetLanguageCodes() => LocalizationManager.GetAllLanguagesCode().ToArray();
    public string GetLanguageName(string languageCode) => LocalizationManager.GetLanguageFromCode(languageCode);
    public void Refresh() => LocalizationManager.LocalizeAll(true);

    public string GetParameterValue(string parameter) =>
        Enum.TryParse(parameter, out LocalizationParameterKeys key) && key != LocalizationParameterKeys.Undefined
            ? Core.Get<ILocalizationParametersService>()[key]
            : null;
}
