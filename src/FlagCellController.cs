/*
 * A flag button for one language. Setup stores the controller and language code and loads the flag
 * sprite, and each click calls the controller's SetLanguage with that code. Select moves UI focus
 * to the button.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0649
[RequireComponent(typeof(ButtonContentPusher))]
public class FlagCellController : MonoBehaviour
{
    [SerializeField] private Image flag;

    private static readonly string FlagsFormat = "Localization/Flags/{0}";

    private Button button;
    private LanguageSelectionController controller;
    private string languageCode;

    public void Setup(LanguageSelectionController controller, string langCode)
    {
        this.controller = controller;
        languageCode = langCode;

        SetFlag();
    }

    public void Select()
    {
        this.button.Select();
    }

    private void Awake()
    {
        button = GetComponent<ButtonContentPusher>();
        button.onClick.AddListener(() => { SetLanguage(); });
    }

    public void SetLanguage()
    {
        controller.SetLanguage(languageCode);
    }

    private void SetFlag()
    {
        // The last two characters, lowercased, name the sprite: "en-US" loads
        // Localization/Flags/us. A code shorter than two characters throws.
        string code = languageCode.Substring(languageCode.Length - 2).ToLower();
        flag.sprite = Resources.Load<Sprite>(string.Format(FlagsFormat, code));
    }
}
