// Stand-in for I2 Localization's LocalizationManager: working replacement. It holds the current
// language of the language source, translates terms into it (a term with no translation gives the
// term itself), fills "{[NAME]}" parameters from the registered parameter managers, and on a
// language change re-localizes every Localize component and raises OnLocalizeEvent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// The language source is loaded from Resources on first use and cached. Engine.Resetting drops
    /// it along with the chosen language, the event subscribers and the parameter managers. Setting
    /// an unknown or already current code does nothing. A parameter takes the first non-null value
    /// among the managers, else its own name.
    /// </summary>
    public delegate void OnLocalizeCallback();

    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string Param);
    }

    public static class LocalizationManager
    {
        public const string SourceAssetPath = "I2Languages";

        static LanguageSourceAsset source;
        static string currentCode;

        public static event OnLocalizeCallback OnLocalizeEvent;
        public static readonly List<ILocalizationParamsManager> ParamManagers = new List<ILocalizationParamsManager>();

        static LocalizationManager()
        {
            Engine.Resetting += () =>
            {
                source = null;
                currentCode = null;
                OnLocalizeEvent = null;
                ParamManagers.Clear();
            };
        }

        static LanguageSourceAsset Source => source ?? (source = Resources.Load<LanguageSourceAsset>(SourceAssetPath));
        static List<LanguageSourceAsset.LanguageData> Languages => Source?.languages ?? new List<LanguageSourceAsset.LanguageData>();

        /// <summary>The first language of the source until another is chosen.</summary>
        public static string CurrentLanguageCode
        {
            get => currentCode ?? Languages.FirstOrDefault()?.code ?? "";
            set
            {
                if (value == CurrentLanguageCode || Languages.All(l => l.code != value)) return;
                currentCode = value;
                LocalizeAll(true);
            }
        }

        public static string CurrentLanguage
        {
            get => GetLanguageFromCode(CurrentLanguageCode);
            set => CurrentLanguageCode = Languages.FirstOrDefault(l => l.name == value)?.code;
        }

        public static List<string> GetAllLanguages() => Languages.Select(l => l.name).ToList();
        public static List<string> GetAllLanguagesCode() => Languages.Select(l => l.code).ToList();
        public static string GetLanguageFromCode(string code) => Languages.FirstOrDefault(l => l.code == code)?.name ?? "";

        public static string GetTranslation(string Term)
        {
            if (string.IsNullOrEmpty(Term)) return "";
            int index = Languages.FindIndex(l => l.code == CurrentLanguageCode);
            var data = Source?.terms?.FirstOrDefault(t => t.term == Term);
            string translation = data != null && index >= 0 && index < data.languages.Length ? data.languages[index] : null;
            return string.IsNullOrEmpty(translation) ? Term : ApplyLocalizationParams(translation);
        }

        static string ApplyLocalizationParams(string translation)
        {
            int start;
            while ((start = translation.IndexOf("{[", StringComparison.Ordinal)) >= 0)
            {
                int end = translation.IndexOf("]}", start, StringComparison.Ordinal);
                if (end < 0) break;
                string name = translation.Substring(start + 2, end - start - 2);
                string value = ParamManagers.Select(m => m.GetParameterValue(name)).FirstOrDefault(v => v != null) ?? name;
                translation = translation.Substring(0, start) + value + translation.Substring(end + 2);
            }
            return translation;
        }

        public static void LocalizeAll(bool Force = false)
        {
            foreach (var localize in UnityEngine.Object.FindObjectsOfType<Localize>()) localize.OnLocalize(Force);
            OnLocalizeEvent?.Invoke();
        }
    }
}
