/*
 * Localization contract for selecting and listing languages, plus lookups of strings, items,
 * camera zones and ending text; it also offers onLocalizeEvent and Refresh.
 */
using System;

public interface ILocalizationService
{
	bool Monolanguage { get; }
	bool IsLanguageSelected { get; }
	string CurrentLanguage { get; set; }

	event Action onLocalizeEvent;

	EndingStrings GetEndingString( EndingTypes ending );
	string GetLocalizedCameraZone( string name );
	string GetLocalizedItem( ItemTypes item );
	string GetLocalizedString( string key );
	string[] GetLanguageCodes();
	string GetLanguageName( string languageCode );
	void Refresh();
}
