using System;

/// <summary>
/// The player's options, saved as one entry of the options database. An empty language means no
/// language was chosen yet; volumes are levels indexed by AudioGroups.
/// </summary>
[Serializable]
public class OptionData
{
    public int resolutionIndex;
    public bool fullscreen = true;
    public bool vSync = true;
    public int[] volumes = { 10, 10, 10 };

    public bool twitchEnabled;
    public string twitchChannelName = "";
    public string twitchUserID = "";
    public string twitchChatHero = "";
    public bool twitchOnlySuscribers;
    public bool twitchPersistentJoin;
    public bool twitchHeroRepeat;
    public bool twitchRandomSkin;
    public RaffleMode twitchRaffleMode;
    public bool twitchSwitchUI;

    public KeyboardTypes keyboardControlType;
    public JoystickTypes joystickControlType;
    public bool invertXAxis;
    public bool invertYAxis;

    public PaletteTypes palette;
    public string language = "";
}
