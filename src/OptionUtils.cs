using Bridavia;
using UnityEngine;

/// <summary>
/// The options store behind the options services. The values live in one OptionData in the options
/// database; setting one saves it and applies it to the screen, the input, the localization or the
/// audio mixer. The options view is the prefab at CurrentResourcePath, placed on the global canvas
/// by LoadData.
/// </summary>
public static class OptionUtils
{
    private const string OptionsKey = "options";
    private const string PalettesPath = "Data/Palettes";

    private static OptionData data = new OptionData();
    private static OptionsController controller;

    private static IInputService Input => Core.Get<IInputService>();

    public static string CurrentResourcePath { get; set; }

    public static bool IsMenuDisplayed => controller != null && controller.Visible;

    public static int ResolutionIndex
    {
        get { return data.resolutionIndex; }
        set { data.resolutionIndex = value; Save(); ApplyResolution(); }
    }
    public static bool Fullscreen
    {
        get { return data.fullscreen; }
        set { data.fullscreen = value; Save(); ApplyResolution(); }
    }
    public static bool VSync
    {
        get { return data.vSync; }
        set { data.vSync = value; Save(); QualitySettings.vSyncCount = value ? 1 : 0; }
    }
    public static bool TwitchEnabled
    {
        get { return data.twitchEnabled; }
        set { data.twitchEnabled = value; Save(); }
    }
    public static string TwitchChannelName
    {
        get { return data.twitchChannelName; }
        set { data.twitchChannelName = value; Save(); }
    }
    public static string TwitchUserID
    {
        get { return data.twitchUserID; }
        set { data.twitchUserID = value; Save(); }
    }
    public static string TwitchChatHero
    {
        get { return data.twitchChatHero; }
        set { data.twitchChatHero = value; Save(); }
    }
    public static bool TwitchOnlySuscribers
    {
        get { return data.twitchOnlySuscribers; }
        set { data.twitchOnlySuscribers = value; Save(); }
    }
    public static bool TwitchPersistentJoin
    {
        get { return data.twitchPersistentJoin; }
        set { data.twitchPersistentJoin = value; Save(); }
    }
    public static bool TwitchHeroRepeat
    {
        get { return data.twitchHeroRepeat; }
        set { data.twitchHeroRepeat = value; Save(); }
    }
    public static bool TwitchRandomSkin
    {
        get { return data.twitchRandomSkin; }
        set { data.twitchRandomSkin = value; Save(); }
    }
    public static RaffleMode TwitchRaffleMode
    {
        get { return data.twitchRaffleMode; }
        set { data.twitchRaffleMode = value; Save(); }
    }
    public static bool TwitchSwitchUI
    {
        get { return data.twitchSwitchUI; }
        set { data.twitchSwitchUI = value; Save(); }
    }
    public static KeyboardTypes KeyboardControlType
    {
        get { return data.keyboardControlType; }
        set { data.keyboardControlType = value; Save(); Input.KeyboardType = value; }
    }
    public static JoystickTypes JoystickControlType
    {
        get { return data.joystickControlType; }
        set { data.joystickControlType = value; Save(); Input.JoystickType = value; }
    }
    public static bool InvertXAxis
    {
        get { return data.invertXAxis; }
        set { data.invertXAxis = value; Save(); Input.IsXInverted = value; }
    }
    public static bool InvertYAxis
    {
        get { return data.invertYAxis; }
        set { data.invertYAxis = value; Save(); Input.IsYInverted = value; }
    }
    public static PaletteTypes Palette
    {
        get { return data.palette; }
        set { data.palette = value; Save(); }
    }

    /// <summary>
    /// The chosen language code; until one is chosen, the language in use.
    /// </summary>
    public static string Language
    {
        get { return string.IsNullOrEmpty(data.language) ? Core.Get<ILocalizationService>().CurrentLanguage : data.language; }
        set { data.language = value; Save(); Core.Get<ILocalizationService>().CurrentLanguage = value; }
    }

    public static Resolution[] CompatibleResolutions => Screen.resolutions;
    public static Resolution CurrentResolution => CompatibleResolutions[Mathf.Clamp(data.resolutionIndex, 0, CompatibleResolutions.Length - 1)];

    public static void SetVolume(AudioGroups audioGroup, int value)
    {
        data.volumes[(int)audioGroup] = value;
        Save();
        ApplyVolume(audioGroup);
    }

    public static int GetVolume(AudioGroups audioGroup) => data.volumes[(int)audioGroup];

    public static void RefreshUnlockables(bool setDefault)
    {
        if (controller != null) controller.RefreshUnlockableOptions(setDefault);
    }

    public static void DisplayOptions() => controller.Visible = true;

    public static void HideOptions()
    {
        if (controller != null) controller.Visible = false;
    }

    public static void UnlockAllCharacterCustomization() => controller.UnlockAllCharacterCustomization();

    /// <summary>
    /// Reads the saved options and applies them, and registers the palettes.
    /// </summary>
    public static void LoadData()
    {
        var defaults = new OptionData { resolutionIndex = Screen.resolutions.Length - 1 };
        Core.Get<IOptionsDatabase>().Load(OptionsKey, defaults).Done(loaded => data = loaded);

        foreach (var palette in Resources.LoadAll<PaletteObject>(PalettesPath))
            Core.Get<IResourceService>().RegisterPallete(palette);

        ApplyResolution();
        QualitySettings.vSyncCount = data.vSync ? 1 : 0;
        Input.KeyboardType = data.keyboardControlType;
        Input.JoystickType = data.joystickControlType;
        Input.IsXInverted = data.invertXAxis;
        Input.IsYInverted = data.invertYAxis;
        if (!string.IsNullOrEmpty(data.language))
            Core.Get<ILocalizationService>().CurrentLanguage = data.language;
    }

    /// <summary>
    /// Places the options view (hidden once it starts) on the global canvas, once, and applies the
    /// volumes to its mixer. Its widgets read the services as they wake (the stream tab asks the
    /// streamer service), so the bootstrapper places it once they are registered.
    /// </summary>
    public static void PlaceView()
    {
        if (controller == null)
        {
            var view = Core.Get<IGlobalCanvasService>().Instantiate(Resources.Load<GameObject>(CurrentResourcePath), GlobalCanvasPriorities.OPTIONS);
            controller = view.GetComponent<OptionsController>();
        }
        foreach (AudioGroups group in EnumUtils<AudioGroups>.Values)
            ApplyVolume(group);
    }

    private static void Save() => Core.Get<IOptionsDatabase>().Set(OptionsKey, data);

    private static void ApplyResolution()
    {
        var resolution = CurrentResolution;
        Screen.SetResolution(resolution.width, resolution.height, data.fullscreen);
    }

    /// <summary>
    /// Sets the mixer's "MasterVolume", "FXVolume" or "MusicVolume" to the decibels of the level.
    /// </summary>
    private static void ApplyVolume(AudioGroups audioGroup)
    {
        var levels = audioGroup == AudioGroups.Master ? controller.MasterLevelData
            : audioGroup == AudioGroups.Music ? controller.MusicLevelData : controller.FXLevelData;
        int level = Mathf.Clamp(GetVolume(audioGroup), 0, levels.levels.Length - 1);
        controller.AudioMixer.SetFloat(audioGroup + "Volume", levels.levels[level]);
    }
}
