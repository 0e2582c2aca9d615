/*
 * Holds one localizable text parameter, such as a name, and caches its displayed form. That form
 * is the raw value, or the localized default name when the value is empty or equals that default,
 * optionally placed inside a localized prefix format. Setting the value or the prefix recomputes
 * the cached form. RefreshParameter recomputes it again, so a default name or prefix follows a
 * language change. The localization service is fetched on first use and kept in a static field
 * shared by all instances.
 */
using System;
using Bridavia;

public class LocalizationParameterData
{
    private const string parametersKeyPrefix = "parameters/";

    private static ILocalizationService localization;
    private static ILocalizationService Localization
    {
        get
        {
            if (localization == null)
            {
                localization = Core.Get<ILocalizationService>();
            }
            return localization;
        }
    }
    private bool isUsingDefault = false;
    private string prefixKey = null;
    private string defaultParameterKey = null;
    private string parameter = null;
    private string prefixKeyPath = null;
    private string fullParameter;

    public LocalizationParameterData(string parameter, string defaultParameterKey, string prefixKeyPath)
    {
        this.defaultParameterKey = defaultParameterKey;
        this.prefixKeyPath = prefixKeyPath;
        SetParameter(parameter);
    }

    public string GetParameter()
    {
        return parameter;
    }

    public void SetParameterByKey(string key)
    {
        // The stored value is the localized text found through prefixKeyPath for this key, not the
        // key itself.
        SetParameter(GetLocalizedPrefix(key));
    }

    public void SetParameter(string parameter)
    {
        this.parameter = parameter;
        // A value equal to the default name in the current language is flagged as default, so
        // after a language switch it shows the new language's default name instead of the old
        // text.
        isUsingDefault = String.IsNullOrEmpty(parameter) || GetLocalizedDefaultName() == parameter;
        RefreshParameter();
    }

    public string GetFullParameter()
    {
        return fullParameter;
    }

    public void SetPrefix(string prefixKey)
    {
        this.prefixKey = prefixKey;
        RefreshParameter();
    }

    public void RefreshParameter()
    {
        string parameter = GetFinalParameter();
        if (String.IsNullOrEmpty(prefixKey))
        {
            fullParameter = parameter;
            return;
        }
        // The localized prefix acts as a format string whose {0} receives the parameter; for
        // example a prefix "Sir {0}" with "Ann" gives "Sir Ann".
        fullParameter = String.Format(GetCurrentPrefixLocalized(), parameter);
    }

    private string GetFinalParameter()
    {
        if (isUsingDefault)
        {
            isUsingDefault = true;
            return GetLocalizedDefaultName();
        }
        isUsingDefault = false;
        return parameter;
    }

    private string GetLocalizedDefaultName()
    {
        return Localization.GetLocalizedString("parameters/characternames/" + defaultParameterKey);
    }

    private string GetCurrentPrefixLocalized()
    {
        return GetLocalizedPrefix(prefixKey);
    }

    private string GetLocalizedPrefix(string key)
    {
        // prefixKeyPath is itself a format string taking the key in {0}; with an empty path the
        // looked-up key is empty whatever the key is.
        return Localization.GetLocalizedString(String.Format(prefixKeyPath, key));
    }
}
