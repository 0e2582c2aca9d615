// Stand-in for I2 Localization's LocalizedString: working replacement. A serialized term that reads
// as its translation in the current language.
using System;

namespace I2.Loc
{
    [Serializable]
    public struct LocalizedString
    {
        public string mTerm;

        public LocalizedString(string term) { mTerm = term; }

        public static implicit operator string(LocalizedString localized) => localized.ToString();

        public override string ToString() => LocalizationManager.GetTranslation(mTerm);
    }
}
