/*
 * Moves play from gameplay into an ending cinematic. FinalizeRun raises the ending and first-time
 * events and sends analytics only when the ending is not yet unlocked. It then calls LoadEnding
 * with a callback that unlocks the ending and switches scene. Because the unlock runs inside that
 * callback, the analytics count still leaves out this ending. LoadEnding records in the session
 * whether the viewed ending is skippable from main gameplay, copies the text speed into the
 * configuration and exposes it through CinematicConfiguration. It then either runs a camera exit
 * transition or calls the callback at once.
 */
using System;
using UnityEngine;

public class EndingProvider : IEndingService {
    /// <summary>
    /// Each service is looked up through Bridavia.Core on every access, not held in a field.
    /// </summary>
    private IProgressionService Progression => Bridavia.Core.Get<IProgressionService>();
    private IAnalyticsService Analytics => Bridavia.Core.Get<IAnalyticsService>();
    private ISceneService SceneService => Bridavia.Core.Get<ISceneService>();
    private ISessionService Session => Bridavia.Core.Get<ISessionService>();
    private ISlotOptionsService SlotOptions => Bridavia.Core.Get<ISlotOptionsService>();
    private ILifeService Life => Bridavia.Core.Get<ILifeService>();
    public EndingCinematicConfiguration CinematicConfiguration { get; private set; } = null;

    public void FinalizeRun(float runTime, EndingCinematicConfiguration configuration, bool useTransition = true) {
        EndingTypes ending = configuration.ending;
        Events.Trigger(new E_EndingTriggered { ending = ending });
        SendFTUXEndignReached();
        SendEndingUnlockedEvent(ending, runTime);

        LoadEnding(configuration, useTransition, onTransitionEnded: () => {
            // Unlocking waits until the transition ends, after the analytics check in
            // SendEndingUnlockedEvent has already read the old unlock state.
            Progression.UnlockEnding(ending);
            SceneService.GoToEnding();
        });
    }

    public void LoadEnding(EndingCinematicConfiguration configuration, bool useTransition = true, Action onTransitionEnded = null) {
        
        Session.LastEndingViewedIsUnlocked(configuration.skippable && SceneService.CurrentScene.HasSame(SceneTypes.Gameplay, SceneFamilies.Main));
        configuration.timeScale = SlotOptions.TextSpeedScale;
        CinematicConfiguration = configuration;
        // With no callback the scene still changes to the ending, but nothing is unlocked.
        if (onTransitionEnded == null) onTransitionEnded = SceneService.GoToEnding;

        // The transition event carries the callback so that it runs when the camera exit finishes;
        // blocked is set on that event.
        if (useTransition)TransitionToEnding(onTransitionEnded);
        else onTransitionEnded();
    }

    private void SendFTUXEndignReached() {
        Events.Trigger(new E_FTUX { type = FTUXEventTypes.EndingReached });
    }

    private void TransitionToEnding(Action onTransitionEnded) {
        Events.Trigger(new E_CameraTransitionExit { OnTransitionExitEnded = onTransitionEnded, blocked = true });
    }

    private void SendEndingUnlockedEvent(EndingTypes ending, float runTime) {
        if(!Progression.IsEndingUnlocked(ending)){
            // Adds one because the ending is not unlocked yet. For example, with two endings
            // already unlocked, endingsUnlocked is sent as 3.
            Analytics.SendEndingUnlockedEvent(new AE_EndingUnlocked {
                endingType = ending,
                endingsUnlocked = Progression.UnlockedEndingsCount + 1,
                itemsObtained = Hero.instance.currentItems.Count,
                playingTime = runTime
            });
        }
    }

}
