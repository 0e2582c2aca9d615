/*
 * Binds the options menu widgets to the settings services and animates the menu in and out. Start
 * hides the object, gets the services once and fills every widget with stored values before adding
 * the widget listeners. Those listeners write each change back to the options, slot, main
 * database, localization parameter or streamer service. Service events flow the other way and
 * refresh widgets when names, slot or database data, progression or the streamer connection
 * change. Closing persists all databases, then deactivates the object.
 */
using RSG;
using UnityEngine;
using System;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using DG.Tweening;
using Rewired;
using UnityEngine.Audio;
using System.Collections.Generic;

public class OptionsController : MonoBehaviour
{
    [SerializeField] private OptionTabs tabs;

    [SerializeField] private OptionSelectable fullScreen;
    [SerializeField] private OptionSelectable vSync;
    [SerializeField] private ResolutionOptionSelectable resolution;
    [SerializeField] private OptionNumberLevels masterVolume;
    [SerializeField] private OptionNumberLevels musicVolume;
    [SerializeField] private OptionNumberLevels FXVolume;
    [SerializeField] private LanguageSelectable language;
    [SerializeField] private OptionSelectable screamersAllowed;
    [SerializeField] private OptionSelectable textSpeed;
    [SerializeField] private OptionUnlockable palette;
    [SerializeField] private OptionInputParam heroName;
    [SerializeField] private OptionInputParam princessName;
    [SerializeField] private OptionInputParam villainName;
    [SerializeField] private List<string> scenesWithoutUnlockables;

    [SerializeField] private OptionSelectable invertXAxis;
    [SerializeField] private OptionSelectable invertYAxis;
    [SerializeField] private OptionSelectable keyboardControlType;
    [SerializeField] private OptionSelectable joystickControlType;

    [SerializeField] private OptionSelectable twitchEnabled;
    [SerializeField] private OptionSelectable subscribersOnly;
    [SerializeField] private OptionSelectable heroRepeat;
    [SerializeField] private OptionSelectable raffleMode;
    [SerializeField] private OptionSelectable randomSkin;
    [SerializeField] private OptionSelectable switchUI;
    [SerializeField] private OptionInputParam twitchChannel;
    [SerializeField] private OptionInputParam chatHero;
    [SerializeField] private Localize _streamerLog;

    [SerializeField] private Button applyButton;
    [SerializeField] private AudioMixer audioMixer;
    [SerializeField] private OptionNumberLevelsData masterLevelData;
    [SerializeField] private OptionNumberLevelsData fxLevelData;
    [SerializeField] private OptionNumberLevelsData musicLevelData;
    /// <summary>
    /// Text on the streamer log object, found in Awake; the streamerLog setter blanks it directly
    /// when the term is cleared.
    /// </summary>
    TextMeshProUGUI logText;

    IOptionsService optionsService;
    ISlotOptionsService slotOptionsService;
    IMainDatabaseOptionsService mainDatabaseOptionsService;
    IEventService events;
    ILocalizationParametersService parameters;
    IProgressionService progression;
    IStreamerService twitchService;
    ISceneService scenes;

    /// <summary>
    /// Term shown in the streamer log line; it reads as empty and ignores writes when no Localize
    /// component is assigned.
    /// </summary>
    private string streamerLog
    {
        get
        {
            if(_streamerLog == null)
            {
                return "";
            }
            return _streamerLog.mTerm;
        }
        set
        {
            // An empty term only clears the text; any other term makes the Localize component
            // re-localize at once so the new message appears.
            if(_streamerLog != null) {  
                _streamerLog.mTerm = value;
                if (string.IsNullOrEmpty(value))
                {
                    if (logText != null) logText.text = "";
                }
                else
                {
                    _streamerLog.OnLocalize(true);
                }
            }
        }
    }

    public AudioMixer AudioMixer
    {
        get
        {
            return audioMixer;
        }
    }

    public OptionNumberLevelsData MasterLevelData
    {
        get
        {
            return masterLevelData;
        }
    }

    public OptionNumberLevelsData MusicLevelData
    {
        get
        {
            return musicLevelData;
        }
    }

    public OptionNumberLevelsData FXLevelData
    {
        get
        {
            return fxLevelData;
        }
    }

    public Image containerBackground;
    Color originalBackgroundColor;

    public Transform optionsPanel;

    bool visible;
    public bool Visible
    {
        get
        {
            return visible;
        }

        set
        {
            // Setting the same value again does nothing, so a second close request does not
            // restart the tween or persist twice.
            if (visible == value)
            {
                return;
            }
            visible = value;
            SetVisibility(value);
        }
    }

    Sequence sequence;
    void SetVisibility(bool value)
    {
        // Kill(true) jumps the running sequence to its end before killing it, so the panel is not
        // left part-way through the previous animation.
        if (sequence != null && sequence.IsActive())
        {
            sequence.Kill(true);
        }

        sequence = DOTween.Sequence();
        // Runs on unscaled time, like each tween below, so the menu still animates while the time
        // scale is zero.
        sequence.SetUpdate(true);
        if (value)
        {
            // Showing can come before Start, and events is used a few lines down.
            InitializeServices();

            // The panel restarts 450 units below rest each time, even after a hide left it at
            // -1100, and slides up to 0.
            optionsPanel.transform.localPosition = Vector3.down * 450f;
            gameObject.SetActive(true);
            // The first tab's content appears at once; selection moves to it only when the
            // sequence ends.
            tabs.DisplayTab(0);

            events.Trigger<E_OnOptionsOpened>();
            
            sequence.Append(containerBackground.DOFade(0.8f, 0.3f).SetUpdate(true));
            sequence.Join(optionsPanel.DOLocalMoveY(0f, 0.3f).SetEase(Ease.OutSine).SetUpdate(true));
            sequence.AppendCallback(() => tabs.SelectTab(0));
            return;
        }

        // Nothing is saved or announced when the object is already inactive.
        if (gameObject.activeSelf)
        {
            // Databases are written on every close, before the close event fires.
            DatabaseUtils.PersistAllDatabases();

            events.Trigger<E_OnOptionsClosed>();

            sequence.Append(containerBackground.DOFade(0, 0.3f).SetUpdate(true));
            sequence.Join(optionsPanel.DOLocalMoveY(-1100f, 0.3f).SetEase(Ease.InSine).SetUpdate(true));
            sequence.AppendCallback(() => gameObject.SetActive(false));
        }
    }

    public void SetLanguage(string langCode)
    {
        language.SetElement(langCode);
    }

    void Awake()
    {
        originalBackgroundColor = containerBackground.color;
        if (_streamerLog != null) logText = _streamerLog.GetComponent<TextMeshProUGUI>();
    }

    void Start()
    {
        gameObject.SetActive(false);
        streamerLog = "";
        // Only alpha is zeroed, so the first show fades in from fully transparent.
        containerBackground.color = new Color(containerBackground.color.r, containerBackground.color.g, containerBackground.color.b, 0f);
        
        InitializeServices();
        // Shows or hides the streamer widgets from the stored enabled flag before their values are
        // filled in.
        SwitchStreamerOptions(optionsService.TwitchEnabled);
        SetOptions();
        // Listeners come after SetOptions, so loading stored values into the widgets cannot run
        // these handlers and write the values back.
        AddListeners();
    }

    /// <summary>
    /// Runs once, from Start or from the first show if that comes first: each run would add every
    /// listener again.
    /// </summary>
    void InitializeServices()
    {
        if (optionsService != null) return;
        GetServices();
        AddServiceListeners();
    }

    void AddServiceListeners()
    {
        parameters.onParametersChanged += SetCharacterNames;
        // A newly loaded progression rebuilds the palette list and resets it to entry 0; a newly
        // unlocked ending only rebuilds the list.
        progression.onProgressionLoaded += () =>
        {
            RefreshUnlockableOptions(true);
        };
        progression.onEndingUnlocked += (EndingData endingUnlocked) =>
        {
            RefreshUnlockableOptions();
        };
        // Slot and main database changes refresh only the text speed and screamer widgets.
        slotOptionsService.onDataChanged += SetSlotParameters;
        mainDatabaseOptionsService.onDataChanged += SetMainDatabaseParameters;

        Events.Subscribe<E_StreamerModeConnection>(gameObject, SwitchStreamerOptions);
        Events.Subscribe<E_StreamerModeError>(gameObject, ShowError);
    }

    void GetServices()
    {
        optionsService = Bridavia.Core.Get<IOptionsService>();

        events = Bridavia.Core.Get<IEventService>();
        parameters = Bridavia.Core.Get<ILocalizationParametersService>();
        progression = Bridavia.Core.Get<IProgressionService>();

        slotOptionsService = Bridavia.Core.Get<ISlotOptionsService>();
        mainDatabaseOptionsService = Bridavia.Core.Get<IMainDatabaseOptionsService>();
        twitchService = Bridavia.Core.Get<IStreamerService>();
        scenes = Bridavia.Core.Get<ISceneService>();
        // Any scene change closes the menu through Visible, which also persists the databases if
        // it was open.
        scenes.onSceneChanged += (data) =>
        {
            Visible = false;
        };
    }

    void SetOptions()
    {
        SetGeneralOptions();
        SetExtraOptions();
        SetStreamOptions();
    }

    /// <summary>
    /// Null checks let a menu without streamer widgets still load; raffle mode is passed as its int
    /// value.
    /// </summary>
    void SetStreamOptions()
    {
        twitchEnabled?.SetElement(optionsService.TwitchEnabled);
        subscribersOnly?.SetElement(optionsService.TwitchOnlySuscribers);
        heroRepeat?.SetElement(optionsService.TwitchHeroRepeat);
        raffleMode?.SetElement((int)optionsService.TwitchRaffleMode);
        randomSkin?.SetElement(optionsService.TwitchRandomSkin);
        switchUI?.SetElement(optionsService.TwitchSwitchUI);
        if(twitchChannel != null)
        {
            twitchChannel.Text = optionsService.TwitchChannelName;
        }
        if(chatHero != null)
        {
            chatHero.Text = optionsService.TwitchChatHero;
        }
    }

    /// <summary>
    /// Text speed and screamers come from the slot and main database services, the palette goes to
    /// entry 0, and names come from the localization parameters.
    /// </summary>
    void SetExtraOptions()
    {
        textSpeed?.SetElement(slotOptionsService.TextSpeedScale, true);
        screamersAllowed?.SetElement(mainDatabaseOptionsService.ScreamersAllowed, true);
        SetUnlockables(true);
        SetCharacterNames();
    }

    /// <summary>
    /// No null checks here: all three name fields must be assigned, since this also runs on every
    /// parameter change.
    /// </summary>
    void SetCharacterNames()
    {
        heroName.Text = parameters[LocalizationParameterKeys.hero];
        princessName.Text = parameters[LocalizationParameterKeys.princess];
        villainName.Text = parameters[LocalizationParameterKeys.villain];
    }

    void SetGeneralOptions()
    {
        resolution?.SetElement(optionsService.ResolutionIndex);
        fullScreen?.SetElement(optionsService.Fullscreen);
        vSync?.SetElement(optionsService.VSync);
        masterVolume?.SetElement(optionsService.GetVolume(AudioGroups.Master));
        musicVolume?.SetElement(optionsService.GetVolume(AudioGroups.Music));
        FXVolume?.SetElement(optionsService.GetVolume(AudioGroups.FX));

        keyboardControlType?.SetElement((int)optionsService.KeyboardControlType);
        invertXAxis?.SetElement(optionsService.InvertXAxis);
        invertYAxis?.SetElement(optionsService.InvertYAxis);
        joystickControlType?.SetElement((int)optionsService.JoystickControlType);

        language?.SetElement(optionsService.Language);
    }

    void SetSlotParameters(SlotOptionsData parameters)
    {
        textSpeed?.SetElement(parameters.textSpeedScale, true);
    }

    void SetMainDatabaseParameters(MainDatabaseOptionsData parameters)
    {
        screamersAllowed?.SetElement(parameters.screamersAllowed, true);
    }

    void SetUnlockables(bool preventInvoke = false)
    {
        palette?.SetElement(0, preventInvoke);
    }

    void AddListeners()
    {
        AddButtonListeners();
        AddGeneralOptionsListeners();        
        AddSecretOptionsListeners();
        AddTwitchListeners();
    }

    void AddTwitchListeners()
    {
        // These handlers write to the streamer service, except random skin and switch UI, which
        // write to the options service.
        twitchEnabled?.onValueChanged.AddListener((option) =>
        {
            twitchService.enabled = option.boolValue;
        });

        // A pasted address or mixed-case name is stored as its lowercase last path segment.
        twitchChannel?.onEndEdit.AddListener((option) =>
        {
            option = SimplifyChannelName(option);
            twitchService.channelName = option;
        });

        chatHero?.onEndEdit.AddListener((option) =>
        {
            option = SimplifyChannelName(option);
            twitchService.chatHero = option;
        });

        Events.Subscribe<E_StreamHeroChange>(gameObject, (e) =>
        {
            if (chatHero != null) chatHero.Text = e.username;
        });

        subscribersOnly?.onValueChanged.AddListener((option) =>
        {
            twitchService.allowOnlySuscribers = option.boolValue;
        });

        heroRepeat?.onValueChanged.AddListener((option) =>
        {
            twitchService.heroRepeat = option.boolValue;
        });

        raffleMode?.onValueChanged.AddListener((option) =>
        {
            twitchService.RaffleMode = (RaffleMode)option.intValue;
        });

        randomSkin?.onValueChanged.AddListener((option) =>
        {
            optionsService.TwitchRandomSkin = option.boolValue;
        });

        // Switch UI is stored and also broadcast at once through E_SwitchStreamerUI.
        switchUI?.onValueChanged.AddListener((option =>
        {
            optionsService.TwitchSwitchUI = option.boolValue;
            TriggerUIEvent(option.boolValue);
        }));
    }

    /// <summary>
    /// Logs the exception type and message, then the whole exception for its stack trace, and shows
    /// the localized key in the log line.
    /// </summary>
    private void ShowError(E_StreamerModeError e)
    {
        Debug.LogError(e.exception.GetType() + ": " + e.nonLocalizedMessage);
        Debug.LogError("Stack Trace: " + e.exception);
        streamerLog = e.localizedMessageKey;
    }

    void SwitchStreamerOptions(E_StreamerModeConnection e)
    {
        SwitchStreamerOptions(e.connected);
    }

    void SwitchStreamerOptions(bool enabled)
    {
        // Connecting clears any earlier error; disconnecting keeps whatever is shown.
        streamerLog = (enabled) ? "" : streamerLog;

        twitchEnabled?.SetElement(enabled, true);
        twitchChannel?.gameObject.SetActive(enabled);
        chatHero?.gameObject.SetActive(enabled);
        subscribersOnly?.gameObject.SetActive(enabled);
        heroRepeat?.gameObject.SetActive(enabled);
        raffleMode?.gameObject.SetActive(enabled);
        randomSkin?.gameObject.SetActive(enabled);
        switchUI?.gameObject.SetActive(enabled);

        // Streamer UI is on only while connected and the stored switch UI option is on; a
        // disconnect forces it off.
        if (enabled)
        {
            TriggerUIEvent(optionsService.TwitchSwitchUI);
        }
        else
        {
            TriggerUIEvent(false);
        }
    }

    void TriggerUIEvent(bool active)
    {
        Events.Trigger(new E_SwitchStreamerUI() { active = active });
    }

    /// <summary>
    /// Keeps the text after the last slash, lowercased: "a/b/SomeName" gives "somename", and a
    /// trailing slash gives an empty name. The input must not be null, because Contains is called
    /// on it directly.
    /// </summary>
    string SimplifyChannelName(string inputName)
    {
        string result = inputName;

        if (inputName.Contains("/"))
        {
            string[] inputSplitted = inputName.Split('/');
            result = inputSplitted[inputSplitted.Length - 1];
        }

        result = result.ToLower();

        return result;
    }

    void AddSecretOptionsListeners()
    {
        textSpeed?.onValueChanged.AddListener((option) =>
        {
            slotOptionsService.SetTextSpeedScale(option.floatValue, true);
        });

        screamersAllowed?.onValueChanged.AddListener((option) =>
        {
            mainDatabaseOptionsService.SetScreamersAllowed(option.boolValue, true);
        });

        // The widget's int value is cast straight to PaletteTypes, so entry order must follow the
        // enum values.
        palette?.onValueChanged.AddListener((option) =>
        {
            optionsService.Palette = (PaletteTypes)option.intValue;
        });

        heroName?.onEndEdit.AddListener((value) =>
        {
            parameters[LocalizationParameterKeys.hero] = value;
        });

        princessName?.onEndEdit.AddListener((value) =>
        {
            parameters[LocalizationParameterKeys.princess] = value;
        });

        villainName?.onEndEdit.AddListener((value) =>
        {
            parameters[LocalizationParameterKeys.villain] = value;
        });
    }

    /// <summary>
    /// Each general option writes straight to the options service; volumes go as int levels per
    /// audio group, and control types are cast from the widget index to their enums.
    /// </summary>
    void AddGeneralOptionsListeners()
    {
        resolution?.onValueChanged.AddListener((option) =>
        {
            optionsService.ResolutionIndex = option.intValue;
        });

        fullScreen?.onValueChanged.AddListener((option) =>
        {
            optionsService.Fullscreen = option.boolValue;
        });

        vSync?.onValueChanged.AddListener((option) =>
        {
            optionsService.VSync = option.boolValue;
        });

        masterVolume?.onValueChanged.AddListener((option) =>
        {
            optionsService.SetVolume(AudioGroups.Master, option.intValue);
        });

        musicVolume?.onValueChanged.AddListener((option) =>
        {
            optionsService.SetVolume(AudioGroups.Music, option.intValue);
        });

        FXVolume?.onValueChanged.AddListener((option) =>
        {
            optionsService.SetVolume(AudioGroups.FX, option.intValue);
        });

        keyboardControlType?.onValueChanged.AddListener((option) =>
        {
            optionsService.KeyboardControlType = (KeyboardTypes)option.intValue;
        });

        invertXAxis?.onValueChanged.AddListener((option) =>
        {
            optionsService.InvertXAxis = option.boolValue;
        });

        invertYAxis?.onValueChanged.AddListener((option) =>
        {
            optionsService.InvertYAxis = option.boolValue;
        });

        joystickControlType?.onValueChanged.AddListener((option) =>
        {
            optionsService.JoystickControlType = (JoystickTypes)option.intValue;
        });

        language?.onValueChanged.AddListener((option) =>
        {
            optionsService.Language = option.stringValue;
        });
    }

    public void UnlockAllCharacterCustomization()
    {
        heroName.gameObject.SetActive(true);
        princessName.gameObject.SetActive(true);
        villainName.gameObject.SetActive(true);
    }

    void AddButtonListeners()
    {
        // The apply button only closes the menu; saving happens in the hide path of SetVisibility.
        applyButton.onClick.AddListener(() => {
            Visible = false;
        });
    }

    /// <summary>
    /// Rebuilds the palette choices; with setDefaults it also resets the palette to entry 0,
    /// calling SetUnlockables without its preventInvoke flag.
    /// </summary>
    public void RefreshUnlockableOptions(bool setDefaults = false)
    {
        palette.Refresh();
        if (setDefaults)
        {
            SetUnlockables();
        }
    }
}
