/*
 * Decides at startup which first-run panels to show, shows them one at a time, and then hands off
 * to the title scene. Awake sets flag bits in state from the localization service and the
 * database. Start turns the bits already set at that moment into a queue in stateOrder order. The
 * static TryShowNextPanel then activates the next queued panel. When the queue is empty, the
 * camera exit transition runs, and its end callback goes to the title. If no flag is set, Start
 * goes straight to the title with no transition.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

public class InitialScreenDirector : SerializedMonoBehaviour
{
    /// <summary>
    /// Set in Awake, so TryShowNextPanel does nothing until a director has awoken.
    /// </summary>
    private static InitialScreenDirector instance;

    [SerializeField]
    private ProCamera2DTransitionsFX transition;
    [SerializeField]
    private Dictionary<InitialScreenState, IFirstScreenQueuablePanel> panels = new Dictionary<InitialScreenState, IFirstScreenQueuablePanel>();
    
    private InitialScreenState state;
    private Queue<IFirstScreenQueuablePanel> panelQueue = new Queue<IFirstScreenQueuablePanel>();
    /// <summary>
    /// Fixes the display order: language first, then screamers, then the saving warning, whatever
    /// their bit values.
    /// </summary>
    private InitialScreenState[] stateOrder = new InitialScreenState[]
    {
        InitialScreenState.LangSelect,
        InitialScreenState.ScreamersPreventSelection,
        InitialScreenState.SavingWarning
    };

    private IDataBase database;

    public static void TryShowNextPanel()
    {
        instance?._TryShowNextPanel();
    }

    private void Awake()
    {
        instance = this;
        database = Bridavia.Core.Get<IDataBase>();

        SelectState();
        SubscribeEvents();
    }

    void Start ()
    {
        ProcessState();

        TryGetFirstPanel();
    }

    IEnumerator ShowSplashScreen()
    {
        yield return new WaitForSeconds(0.15f);

        UnityEngine.Rendering.SplashScreen.Begin();

        while (!UnityEngine.Rendering.SplashScreen.isFinished)
        {
            UnityEngine.Rendering.SplashScreen.Draw();
            yield return null;
        }

        TryGetFirstPanel();
    }

    private void TryGetFirstPanel()
    {
        if (panelQueue.Count > 0)
        {
            _TryShowNextPanel();

            // The camera enter transition starts half a second after the first panel is activated,
            // not before it.
            DOTween.Sequence()
                .InsertCallback(0.5f, transition.TransitionEnter);
        }
        else
            Bridavia.Core.Get<ISceneService>().GoToTitle();
    }

    private void SubscribeEvents()
    {
        // _TryShowNextPanel starts the exit transition once the queue runs out, so this callback
        // is where the last panel leads to the title.
        transition.OnTransitionExitEnded = Bridavia.Core.Get<ISceneService>().GoToTitle;
    }

    private void _TryShowNextPanel()
    {
        if (panelQueue.Count > 0)
        {
            panelQueue.Dequeue().Activate();
        }
        else
            transition.TransitionExit();
    }

    private void SelectState()
    {
        TryGetLanguageSelectedState();
        TryGetScreamersAllowedState();
        TryGetSaveWarningState();
    }

    private void TryGetSaveWarningState()
    {
        database
            .Load("savingWaringViewed", false)
            .Then(viewed =>
            {
                if (!viewed)
                {
                    state |= InitialScreenState.SavingWarning;
                    // The flag is written as soon as the warning is queued, so the warning appears
                    // only on a launch where Load still returns false.
                    database.Set("savingWaringViewed", true);
                }
            });
    }

    private void TryGetScreamersAllowedState()
    {
        database
            .HasEntry("screamersAllowed")
            .Done(hasEntry => state |= !hasEntry ? InitialScreenState.ScreamersPreventSelection : 0);
    }

    private void TryGetLanguageSelectedState()
    {
        var localizationService = Bridavia.Core.Get<ILocalizationService>();

        // A single-language build never asks; a multi-language build asks until a language has
        // been selected.
        bool needsLanguageSelect = !localizationService.Monolanguage && !localizationService.IsLanguageSelected;

        state |= needsLanguageSelect ? InitialScreenState.LangSelect : 0;
    }

    private void ProcessState()
    {
        foreach (var state in stateOrder)
        {
            if (ContainsState(state))
                panelQueue.Enqueue(panels[state]);
        }
    }

    private bool ContainsState(InitialScreenState state)
    {
        // Any shared bit counts, so passing AllSelected returns true when at least one flag is
        // set.
        return (this.state & state) != 0;
    }

    [Flags]
    private enum InitialScreenState
    {
        /// <summary>
        /// The values start at bit 1, so 0 stands for no panels at all.
        /// </summary>
        LangSelect = 1 << 1,
        ScreamersPreventSelection = 1 << 2,
        SavingWarning = 1 << 3,
        AllSelected = LangSelect | ScreamersPreventSelection | SavingWarning,
    }
}
