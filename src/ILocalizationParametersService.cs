/*
 * Contract for localization parameters keyed by LocalizationParameterKeys, each holding a string.
 * A value is set directly, from a localization key or with a prefix key, and onParametersChanged
 * announces updates.
 */
using System;

public interface ILocalizationParametersService
{
    void SetParameterByKey( LocalizationParameterKeys parameter, string key );
    void SetParameterByString( LocalizationParameterKeys parameter, string newValue );
    void SetPrefixKey(LocalizationParameterKeys parameter,  string key);
    void RemovePrefix(LocalizationParameterKeys parameter);
    event Action onParametersChanged;
    string this[ LocalizationParameterKeys parameter] { get; set; }
}
