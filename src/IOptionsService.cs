/*
 * Options contract that bundles display settings (resolution index, fullscreen, vsync), Twitch
 * integration settings, keyboard and joystick types, axis inversion, palette, language and
 * per-group volume. LoadData, DisplayOptions, Hide and IsDisplayed cover loading the options and
 * showing the options screen. RefreshUnlockables takes a flag for applying defaults, and
 * UnlockAllCharacterCustomization is a separate call.
 */
using UnityEngine;

public interface IOptionsService
{
	bool IsDisplayed { get; }
	int ResolutionIndex { get; set; }
	bool Fullscreen { get; set; }
	bool VSync { get; set; }
	void LoadData();

	bool TwitchEnabled { get; set; }
	string TwitchChannelName { get; set; }
	string TwitchUserID { get; set; }
	bool TwitchOnlySuscribers { get; set; }
	bool TwitchPersistentJoin { get; set; }
	bool TwitchHeroRepeat { get; set; }
	bool TwitchRandomSkin { get; set; }
	RaffleMode TwitchRaffleMode { get; set; }
	string TwitchChatHero { get; set; }
	bool TwitchSwitchUI { get; set; }

	KeyboardTypes KeyboardControlType { get; set; }
	JoystickTypes JoystickControlType { get; set; }
	bool InvertYAxis { get; set; }
	bool InvertXAxis { get; set; }

	PaletteTypes Palette { get; set; }

	Resolution[] CompatibleResolutions { get; }
	void UnlockAllCharacterCustomization();
	Resolution CurrentResolution { get; }
    string Language { get; set; }
    void SetVolume( AudioGroups audioGroup, int value);
    int GetVolume( AudioGroups audioGroup );
    void RefreshUnlockables( bool setDefault = false );
    void DisplayOptions();
	void Hide();
}
