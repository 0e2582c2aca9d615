// Stand-in for I2 Localization's Localize component: working replacement. It writes the translation
// of its term into the text component beside it when enabled, when its term changes and when the
// language changes.
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public string mTerm = "";

        string localizedLanguage;

        public string Term { get => mTerm; set => SetTerm(value); }

        public void SetTerm(string primary)
        {
            mTerm = primary;
            OnLocalize(true);
        }

        void OnEnable() => OnLocalize();

        public void OnLocalize(bool Force = false)
        {
            if (!Force && localizedLanguage == LocalizationManager.CurrentLanguageCode) return;
            localizedLanguage = LocalizationManager.CurrentLanguageCode;
            var target = GetComponent<TMP_Text>();
            if (target != null && !string.IsNullOrEmpty(mTerm)) target.text = LocalizationManager.GetTranslation(mTerm);
        }
    }
}
