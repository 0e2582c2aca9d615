/*
 * A chat trigger whose text is a localized format string filled with the player's current keyboard
 * bindings. Awake forces useString on and clears the cached chatData whenever the language or
 * keyboard layout changes. The base class then rebuilds the message through GetString at its next
 * display.
 */
using I2.Loc;
using UnityEngine;

public class ControlerDisplayChat : DisplayChat {
    const string ARROW_KEYS_KEY = "general/input/arrowkeys";
    const string ARROW = "arrow";

    [SerializeField]
    LocalizedString key = default;

    ILocalizationService localization;
    IInputService input;

	void Awake () 
	{
        useString = true;
        localization = Bridavia.Core.Get<ILocalizationService>();
        input = Bridavia.Core.Get<IInputService>();
        localization.onLocalizeEvent += () => chatData = null;
        input.onKeyboardLayoutChange += (KeyboardInputActions inputs) => chatData = null;
    }

    protected override string GetString() 
    {
        KeyboardInputActions keys = input.KeyboardActions;
        // Placeholders are {0} the move label, {1} the first jump key and {2} the first action
        // key, both in upper case, and {3} the pause key with its first letter capitalized. Each
        // binding array must hold at least one entry.
        return string.Format(key, LocalizeMove(keys.move), keys.jump[0].ToUpper(), keys.action[0].ToUpper(), keys.pause[0].FirstCharToUpper());
    }

    string LocalizeMove(string[] keys) 
    {
        for (int i=0; i<keys.Length;i++) 
        {
            if (keys[i].Contains(ARROW)) 
            {
                // The key has no placeholder, so Format returns it unchanged.
                return localization.GetLocalizedString(string.Format(ARROW_KEYS_KEY, ARROW));
            }
        }
        // Used when no move binding contains "arrow".
        return "WASD";
    }
}
