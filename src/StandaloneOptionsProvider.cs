/*
 * Implements the options service for standalone builds by forwarding every property and method to
 * the static OptionUtils. The instance keeps no state of its own, so every instance reads and
 * writes the same values. The constructor points OptionUtils at the options resource path before
 * the instance is used. Getters return whatever OptionUtils holds when read, and setters hand the
 * value over unchanged, so range checks and persistence happen there or nowhere.
 */
using UnityEngine;

public class StandaloneOptionsProvider : IOptionsService
{
    /// <summary>
    /// Index into the resolution list that OptionUtils keeps; its valid range is set there.
    /// </summary>
    public int ResolutionIndex
    {
        get { return OptionUtils.ResolutionIndex; }
        set { OptionUtils.ResolutionIndex = value; }
    }
    public bool Fullscreen
    {
        get { return OptionUtils.Fullscreen; }
        set { OptionUtils.Fullscreen = value; }
    }
    public bool VSync
    {
        get { return OptionUtils.VSync; }
        set { OptionUtils.VSync = value; }
    }
    /// <summary>
    /// The Twitch settings below pass straight through the same way, with no checks in this class.
    /// </summary>
    public bool TwitchEnabled
    {
        get { return OptionUtils.TwitchEnabled; }
        set { OptionUtils.TwitchEnabled = value; }
    }
    public string TwitchChannelName
    {
        get { return OptionUtils.TwitchChannelName; }
        set { OptionUtils.TwitchChannelName = value; }
    }
    public string TwitchUserID
    {
        get { return OptionUtils.TwitchUserID; }
        set { OptionUtils.TwitchUserID = value; }
    }
    public string TwitchChatHero
    {
        get { return OptionUtils.TwitchChatHero; }
        set { OptionUtils.TwitchChatHero = value; }
    }
    public bool TwitchOnlySuscribers
    {
        get { return OptionUtils.TwitchOnlySuscribers; }
        set { OptionUtils.TwitchOnlySuscribers = value; }
    }
    public bool TwitchPersistentJoin
    {
        get { return OptionUtils.TwitchPersistentJoin; }
        set { OptionUtils.TwitchPersistentJoin = value; }
    }
    public bool TwitchHeroRepeat
    {
        get { return OptionUtils.TwitchHeroRepeat; }
        set { OptionUtils.TwitchHeroRepeat = value; }
    }
    public bool TwitchRandomSkin
    {
        get { return OptionUtils.TwitchRandomSkin; }
        set { OptionUtils.TwitchRandomSkin = value; }
    }
    /// <summary>
    /// The raffle mode is stored as the RaffleMode enum value that the caller passes in.
    /// </summary>
    public RaffleMode TwitchRaffleMode
    {
        get { return OptionUtils.TwitchRaffleMode; }
        set { OptionUtils.TwitchRaffleMode = value; }
    }
    public bool TwitchSwitchUI
    {
        get { return OptionUtils.TwitchSwitchUI; }
        set { OptionUtils.TwitchSwitchUI = value; }
    }
    /// <summary>
    /// Keyboard and joystick control types are kept as separate settings.
    /// </summary>
    public KeyboardTypes KeyboardControlType
    {
        get { return OptionUtils.KeyboardControlType; }
        set { OptionUtils.KeyboardControlType = value; }
    }
    public JoystickTypes JoystickControlType
    {
        get { return OptionUtils.JoystickControlType; }
        set { OptionUtils.JoystickControlType = value; }
    }
    /// <summary>
    /// Each axis inversion flag is set on its own.
    /// </summary>
    public bool InvertYAxis
    {
        get { return OptionUtils.InvertYAxis; }
        set { OptionUtils.InvertYAxis = value; }
    }
    public bool InvertXAxis
    {
        get { return OptionUtils.InvertXAxis; }
        set { OptionUtils.InvertXAxis = value; }
    }
    public PaletteTypes Palette
    {
        get { return OptionUtils.Palette; }
        set { OptionUtils.Palette = value; }
    }
    public string Language
    {
        get { return OptionUtils.Language; }
        set { OptionUtils.Language = value; }
    }
    /// <summary>
    /// Read-only: whether the options menu is currently displayed.
    /// </summary>
    public bool IsDisplayed { get { return OptionUtils.IsMenuDisplayed; } }
    /// <summary>
    /// Read-only lists and values come from OptionUtils as they stand at the time of reading.
    /// </summary>
    public Resolution[] CompatibleResolutions { get { return OptionUtils.CompatibleResolutions; } }
    public Resolution CurrentResolution { get { return OptionUtils.CurrentResolution; } }

    public StandaloneOptionsProvider()
    {
        // Sets the shared static path, so it affects every user of OptionUtils.
        OptionUtils.CurrentResourcePath = ServiceResources.OPTIONS;
    }
    /// <summary>
    /// The flag is passed through unchanged; OptionUtils decides what a default refresh means.
    /// </summary>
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
    /// <summary>
    /// The volume is passed through as given, with no clamping here.
    /// </summary>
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

    /// <summary>
    /// Loading is left to OptionUtils; this class does not read stored data itself.
    /// </summary>
    public void LoadData()
    {
        OptionUtils.LoadData();
    }
}
