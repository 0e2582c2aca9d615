using System.Collections.Generic;

/// <summary>
/// An OptionSelectable over the game's languages, shown by name; each element's stringValue is the
/// language code.
/// </summary>
public class LanguageSelectable : OptionSelectable
{
    protected override void InitializeOptionList(List<OptionElement> elements)
    {
        elements.Clear();
        var localization = Bridavia.Core.Get<ILocalizationService>();
        foreach (string code in localization.GetLanguageCodes())
        {
            elements.Add(new OptionElement { text = localization.GetLanguageName(code), stringValue = code });
        }
    }
}
