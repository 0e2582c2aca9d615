/*
 * Options service for consoles: display, keyboard, axis-inversion and Twitch options return fixed
 * values and ignore writes. Joystick type, palette, language, volumes, menu display and
 * unlockables are passed through to OptionUtils.
 */
using UnityEngine;


public class ConsoleOptionsProvider : IOptionsService
{
    public int ResolutionIndex
    {
        // Writes are discarded, so the value read back is always 0 whatever was set.
        set { }
        get { return 0; }
    }

    public bool Fullscreen
    {
        set { }
        get { return true; }
    }

    public bool VSync
    {
        set { }
        get { return true; }
    }

    public bool TwitchEnabled
    {
        set { }
        get { return false; }
    }

    public string TwitchUserID
    {

        set { }
        get { return "";}
    }

    public string TwitchChannelName
    {
        set { }
        get { return "";}
    }

    public string TwitchChatHero
    {
        set { }
        get { return "";}
    }
    public bool TwitchOnlySuscribers
    {
        set { }
        get { return false; }
    }

    public bool TwitchPersistentJoin
    {
        set { }
        get { return false; }
    }

    public bool TwitchHeroRepeat
    {
        set { }
        get { return false; }
    }

    public bool TwitchRandomSkin
    {
        set { }
        get { return false; }
    }

    public bool TwitchSwitchUI
    {
        set { }
        get { return false; }
    }

    public RaffleMode TwitchRaffleMode
    {
        set { }
        get { return RaffleMode.Random; }
    }

    public KeyboardTypes KeyboardControlType
    {
        set { }
        get { return KeyboardTypes.VX; }
    }

    /// <summary>
    /// One of the few options that keeps a set value, stored in OptionUtils.
    /// </summary>
    public JoystickTypes JoystickControlType
    {
        set { OptionUtils.JoystickControlType = value; }
        get { return OptionUtils.JoystickControlType; }
    }

    public bool InvertXAxis
    {
        set { }
        get { return false; }
    }

    public bool InvertYAxis
    {
        set { }
        get { return false; }
    }

    public PaletteTypes Palette
    {
        set { OptionUtils.Palette = value; }
        get { return OptionUtils.Palette; }
    }

    public string Language
    {
        set { OptionUtils.Language = value; }
        get { return OptionUtils.Language; }
    }

    /// <summary>
    /// An empty array, so anything listing resolutions gets none.
    /// </summary>
    public Resolution[] CompatibleResolutions => new Resolution[0];

    /// <summary>
    /// A default Resolution value, not read from the screen.
    /// </summary>
    public Resolution CurrentResolution => new Resolution();

    public bool IsDisplayed => OptionUtils.IsMenuDisplayed;


    public ConsoleOptionsProvider()
    {
        // Points OptionUtils at the options resources as soon as the provider is created, ahead of
        // any call made through it.
        OptionUtils.CurrentResourcePath = ServiceResources.OPTIONS;

    }

    public void RefreshUnlockables(bool setDefault = false)
    {
        OptionUtils.RefreshUnlockables(setDefault);
    }

    public void DisplayOptions()
    {
        OptionUtils.DisplayOptions();
    }

    public void Hide()
    {
        OptionUtils.HideOptions();
    }

    public void SetVolume(AudioGroups audioGroup, int value)
    {
        OptionUtils.SetVolume(audioGroup, value);
    }

    public int GetVolume(AudioGroups audioGroup)
    {
        return OptionUtils.GetVolume(audioGroup);
    }

    public void UnlockAllCharacterCustomization()
    {
        OptionUtils.UnlockAllCharacterCustomization();
    }

    public void LoadData()
    {
        OptionUtils.LoadData();
    }
}
