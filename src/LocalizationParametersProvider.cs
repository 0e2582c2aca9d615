/*
 * Keeps one LocalizationParameterData per LocalizationParameterKeys value and stores each value
 * and its prefix key in the current save slot. The constructor hooks Reload to slot changes and
 * RefreshParameters to the localization event, then loads everything at once. Reload builds fresh
 * data objects from saved values and then applies saved prefixes. Every setter updates the data
 * object, saves through the slot service, and calls the localization service's Refresh.
 * onParametersChanged is raised only from RefreshParameters, after all cached full values are
 * rebuilt.
 */
using System;
using System.Collections.Generic;
using Bridavia;

public class LocalizationParametersProvider : ILocalizationParametersService
{
    private static readonly string heroPrefixKeysPath = "parameters/lonkrenames/{0}";
    private static readonly string princessPrefixKeysPath = "";
    private static readonly string villainPrefixKeysPath = "";
    /// <summary>
    /// Appended to the enum name to form the save id of a prefix key, so the hero prefix is saved
    /// as "hero_prefixKey".
    /// </summary>
    private static readonly string prefixKeySave = "_prefixKey";

    private readonly Dictionary<LocalizationParameterKeys, LocalizationParameterData> parameters = new Dictionary<LocalizationParameterKeys, LocalizationParameterData>();

    public string Prefix { get; set; }
    private ISaveSlotService SaveSlotService => Core.Get<ISaveSlotService>();
    private ILocalizationService Localization => Core.Get<ILocalizationService>();

    /// <summary>
    /// Reading returns the full value including any prefix. Writing stores the raw value and clears
    /// the prefix. Both throw ArgumentException for a key that is not in the dictionary.
    /// </summary>
    public string this[LocalizationParameterKeys parameter]
    {
        set
        {
            if (parameters.ContainsKey(parameter))
            {
                parameters[parameter].SetParameter(value);
                AfterParameterChange(parameter, value);
            }
            else
            {
                throw new ArgumentException(parameter + " key not registered");
            }
        }

        get
        {
            if (parameters.ContainsKey(parameter))
            {
                return parameters[parameter].GetFullParameter();
            }
            throw new ArgumentException(parameter + " key not registered");
        }
    }

    public event Action onParametersChanged;

    public LocalizationParametersProvider()
    {
        SaveSlotService.onSlotChange += Reload;
        Localization.onLocalizeEvent += () => RefreshParameters();
        Reload();
    }

    public void SetParameterByString(LocalizationParameterKeys parameter, string newValue)
    {
        LocalizationParameterData localParameter = parameters[parameter];
        localParameter.SetParameter(newValue);
        // The raw stored value is saved, not the prefixed full value.
        AfterParameterChange(parameter, localParameter.GetParameter());
    }
    public void SetParameterByKey(LocalizationParameterKeys parameter, string key)
    {
        LocalizationParameterData localParameter = parameters[parameter];
        localParameter.SetParameterByKey(key);
        // Unlike SetParameterByString, this path keeps the current prefix and saves the localized
        // text chosen by the key.
        SaveParameter(parameter, localParameter.GetParameter());
        Refresh();
    }
    public void SetPrefixKey(LocalizationParameterKeys parameter, string key)
    {
        parameters[parameter].SetPrefix(key);
        SavePrefix(parameter, key);
        Refresh();
    }

    /// <summary>
    /// An empty prefix key makes RefreshParameter skip formatting, and the empty key is saved so
    /// the removal survives a reload.
    /// </summary>
    public void RemovePrefix(LocalizationParameterKeys parameter) => SetPrefixKey(parameter, "");

    /// <summary>
    /// Let's all the references (localization instances) update values,
    /// therefore solve the problem to reference an stale copy of the desired
    /// parameter value
    /// </summary>
    private void RefreshParameters()
    {
        foreach (var parameter in parameters.Values)
        {
            parameter.RefreshParameter();
        }
        onParametersChanged?.Invoke();
    }
    private void Refresh() => Localization.Refresh();

    private void AfterParameterChange(LocalizationParameterKeys parameter, string value)
    {
        // RemovePrefix already saves the empty prefix and refreshes, then the new value is saved
        // and Refresh runs once more.
        RemovePrefix(parameter);
        SaveParameter(parameter, value);
        Refresh();
    }

    private void Reload()
    {
        foreach (LocalizationParameterKeys enumKey in Enum.GetValues(typeof(LocalizationParameterKeys)))
        {
            // Undefined is never read from the save slot; it gets the placeholder "PARAM ERROR"
            // once, and later reloads keep that entry.
            if (enumKey == LocalizationParameterKeys.Undefined)
            {
                if (!parameters.ContainsKey(LocalizationParameterKeys.Undefined))
                    InsertParameter(enumKey, "PARAM ERROR");
                continue;
            }
            // Each value is read under its enum name with "" as default. The callback replaces the
            // whole data object, which drops its old prefix, and only then loads the prefix, so
            // SetPrefix always finds the entry present.
            SaveSlotService.Load(SaveSlotService.CurrentSlot, enumKey.ToString(), "").Done(value =>
            {
                InsertParameter(enumKey, value);
                LoadPrefix(enumKey);
            });
        }
        // Refresh is called right after the loads are requested and does not wait for promises
        // that resolve later.
        Refresh();
    }

    private void LoadPrefix(LocalizationParameterKeys parameter)
    {
        SaveSlotService.Load(SaveSlotService.CurrentSlot, parameter.ToString() + prefixKeySave, "").Done(key =>
        {
            parameters[parameter].SetPrefix(key);
        });

    }

    private void InsertParameter(LocalizationParameterKeys enumKey, string value)
    {
        // The enum name doubles as the default-name key, so the default is read from
        // "parameters/characternames/" plus that name.
        parameters[enumKey] = new LocalizationParameterData(value, enumKey.ToString(), GetPrefixKeyPath(enumKey));
    }

    private string GetPrefixKeyPath(LocalizationParameterKeys enumKey)
    {
        switch (enumKey)
        {
            case LocalizationParameterKeys.hero:
                return heroPrefixKeysPath;
            case LocalizationParameterKeys.princess:
                return princessPrefixKeysPath;
            case LocalizationParameterKeys.villain:
                return villainPrefixKeysPath;
            default:
                return "";
        }
    }

    private void SaveParameter(LocalizationParameterKeys parameter, string value)
    {
        SaveSlotService.Save(SaveSlotService.CurrentSlot, parameter.ToString(), value);
    }

    private void SavePrefix(LocalizationParameterKeys parameter, string key)
    {
        SaveSlotService.Save(SaveSlotService.CurrentSlot, parameter.ToString() + prefixKeySave, key);
    }
}
