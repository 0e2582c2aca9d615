using Bridavia;
using Com.LuisPedroFonseca.ProCamera2D;
using I2.Loc;
using System.Collections;
using TMPro;
using UnityEngine;

public class WhistleOfTimeCinematicDirector : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI message;
    [SerializeField]
    private LocalizedString text;
    [SerializeField]
    private GameObject tornado;
    [SerializeField]
    private EndingTypes blackHoleEnding;
    [SerializeField]
    private bool _preventSceneChange = true;
    private bool preventSceneChange
    {
        get
        {
#if UNITY_EDITOR
            return _preventSceneChange;
#endif
            return false;  
        }
    }
    [SerializeField]
    private bool _testBlackHole;
    private bool testBlackHole
    {
        get
        {
#if UNITY_EDITOR
          return _testBlackHole;
#endif
            return false;
        }
    }
    [SerializeField]
    private float delayAfterText = 3f;
    [SerializeField]
    private int maxUses = 3;

    private ProCamera2DTransitionsFX cameraTransitions;
    private TextWriter textWriter;
    private WaitForSeconds waitAfterText;
    private SceneAsyncLoader loadingOperation;
    private bool tornadoInvoked;
    private IProgressionService progression;
    private ISessionService session;

    private void Awake()
    {
        progression = Core.Get<IProgressionService>();
        session = Core.Get<ISessionService>();

        SetTornadoInvoked();
        cameraTransitions = ProCamera2D.Instance.GameCamera.GetComponent<ProCamera2DTransitionsFX>();
        waitAfterText = new WaitForSeconds(delayAfterText);
        textWriter = new TextWriter(message, new CharWroteRule[]
        {
            new CharWroteRule() { character = ',', timeSpeed = 2 },
            new CharWroteRule() { character = '?', timeSpeed = 1 },
            new CharWroteRule() { character = '!', timeSpeed = 1 },
            new CharWroteRule() { character = '.', timeSpeed = 1, ignoreRuleIfNext = { '0' } }
        }, 15f, 2f);
    }

    private void SetConfiguration()
    {
        if (tornadoInvoked)
        {
            cameraTransitions.OnTransitionExitEnded = () => { loadingOperation?.Show(); };
        }
        else
        {
            session.RemoveRespawn();
        }
    }

    private void SetTornadoInvoked()
    {
        tornadoInvoked = !testBlackHole && session.RespawnConsecutiveUses < maxUses;
    }

    void Start()
    {
        ApplyPreviousEndSettings();
        
        SetConfiguration();

        StartCoroutine(WriteMessage());
    }

    private void ApplyPreviousEndSettings()
    {
        var heroSkins = Core.Get<IHeroSkinsService>();
        var session = Core.Get<ISessionService>();

        EndingData endingData = Core.Get<IProgressionService>().EndingUnlockedInLastRun;
        if (!session.IsInitialTextReaded(endingData.endingType) && endingData.changeSkinMode == ChangeSkinModes.OnLoadScreen)
        {
            heroSkins.Set(endingData.skinToChange);
        }

        tornado.SetActive(tornadoInvoked);
    }

    IEnumerator WriteMessage()
    {
        if (tornadoInvoked && !preventSceneChange)
        {
            StartLoadingGameplay();
        }

        cameraTransitions.TransitionEnter();

        yield return textWriter.WriteText(text, 15f);

        yield return waitAfterText;

        cameraTransitions.TransitionExit();

        if (tornadoInvoked && !preventSceneChange)
        {
            yield return WaitForSceneLoaded();
        }
        else if (!preventSceneChange)
        {
            progression.UnlockEnding(blackHoleEnding);
            Core.Get<IEndingService>().LoadEnding(new EndingCinematicConfiguration() { ending = blackHoleEnding }, true, null);
        }
    }

    IEnumerator WaitForSceneLoaded()
    {
        while (!loadingOperation.ReadyToActivate)
        {
            yield return null;
        }
    }

    void StartLoadingGameplay()
    {
        loadingOperation = Core.Get<ISceneService>().GetAsyncLoader(SceneTypes.Gameplay);
        loadingOperation.Start();
    }

    private void Initialize()
    {
        message.text = "";
    }

    IEnumerator LoadingGameplayScene()
    {
        while (!loadingOperation.ReadyToActivate)
        {
            yield return null;
        }
    }
}
