/*
 * Plays cinematics built from step components inside a camera scene, then checks the order of
 * their effects and the state around them: letterbox, pause, zone display, and whether the hero
 * reads automatic or manual input. Tests advance the engine by set times and compare them with
 * step durations; for example, a 1 s delay means the teleport lands between the 0.5 s and 1.1 s
 * checks. Later tests cover the skip button, conditional steps, the initial cinematic on a first
 * run and after its text was read, and the respawn tornado.
 */
using System.Collections.Generic;
using Bridavia;
using Rewired;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class CinematicTests : CameraSceneTest
{
    [Fact]
    public void ACinematicRunsItsStepsInOrderUnderTheLetterboxWithPauseDisabled()
    {
        PlayScene();
        var music = MusicTests.Director();
        var bed = new GameObject("Bed").transform;
        bed.position = new Vector3(5, 1);
        var calls = new List<string>();
        var unityEvent = new UnityEvent();
        unityEvent.AddListener(() => calls.Add("event"));
        // Order matters here. The delay holds the teleport back by 1 s, and the last two steps
        // wait for the hero to be grounded and then for input.
        var cinematic = Cinematic(
            Step<DelayCinematicStep>(("delay", 1f)),
            Step<TeleportHeroCinematicStep>(("destination", bed)),
            Step<SwitchMusicCinematicStep>(("clip", new AudioClip { name = "Dawn" })),
            Step<UnityEventCinematicStep>(("events", unityEvent)),
            Step<UnlockOptionalProgressionCinematicStep>(("id", "HUG_MIMIC")),
            new WaitToGroundCinematicStep(),
            new WaitInputCinematicStep());
        Events.Subscribe<E_WaitingInput>(cinematic.gameObject, () => calls.Add("waiting"));
        Events.Subscribe<E_CinematicEnded>(cinematic.gameObject, () => calls.Add("ended"));
        // The hero is made airborne so the ground step keeps blocking until the test lands it.
        hero.character.Grounded = false;

        cinematic.Play();
        Engine.Run(.5f);
        // At 0.5 s the letterbox is at 0.1, pause is disabled, the zone is hidden and the hero
        // runs on automatic input, but the teleport has not happened yet.
        Assert.Equal(.1f, letterbox.Amount, 3);
        Assert.True(GameplayDirector.instance.PauseDisabled);
        Assert.False(zone.Visible);
        Assert.Same(hero.automaticInput, hero.character.Input);
        Assert.NotEqual(5f, hero.transform.position.x);
        // At 1.1 s the delay is over, and the teleport, music switch, event and
        // optional-progression unlock have all run.
        Engine.Run(.6f);
        Assert.Equal(5f, hero.transform.position.x);
        Assert.Equal("Dawn", MusicDirector.CurrentClipName);
        Assert.True(Core.Get<IOptionalProgressionService>().IsUnlocked("HUG_MIMIC"));
        Assert.Equal(new[] { "event" }, calls);

        // Landing the hero frees the ground step, and then the input step announces that it is
        // waiting.
        hero.character.Grounded = true;
        Engine.Run(.5f);
        Assert.Equal(new[] { "event", "waiting" }, calls);
        ReInput.controllers.Keyboard.Press(KeyCode.Space);
        Engine.Frame();
        Assert.Equal("ended", calls[2]);
        // 0.3 s after the end, the letterbox is back to 0 and pause, zone visibility and manual
        // input are restored.
        Engine.Run(.3f);
        Assert.Equal(0f, letterbox.Amount);
        Assert.False(GameplayDirector.instance.PauseDisabled);
        Assert.True(zone.Visible);
        Assert.Same(hero.manualInput, hero.character.Input);
    }

    [Fact]
    public void TheSkipButtonEndsTheCinematicBehindTheTransition()
    {
        PlayScene();
        var skip = new GameObject("Skip").AddComponent<SkipCinematicButton>();
        skip.interactable = false;
        // Two 60 s delays, so only the skip can end the cinematic within the test's run time.
        var cinematic = Cinematic(Step<DelayCinematicStep>(("delay", 60f)), Step<DelayCinematicStep>(("delay", 60f)));

        cinematic.Play();
        Engine.Frame();
        Assert.True(skip.interactable);
        skip.onClick.Invoke();
        // 0.3 s after the click the skip has not applied yet, the button is no longer
        // interactable, and the transition step lies between 0.5 and 0.7.
        Engine.Run(.3f);
        Assert.False(cinematic.Skipped || skip.interactable);
        Assert.InRange(transitions.Step, .5f, .7f);
        // By 0.6 s the cinematic counts as skipped, and 0.6 s later the transition is back to 0
        // with pause enabled.
        Engine.Run(.3f);
        Assert.True(cinematic.Skipped);
        Engine.Run(.6f);
        Assert.Equal(0f, transitions.Step);
        Assert.False(GameplayDirector.instance.PauseDisabled);
    }

    [Fact]
    public void AConditionalStepRunsItsStepInFullOnlyWhenItsRequirementsHold()
    {
        PlayScene();
        var locked = new ITriggerRequirement[] { new EndingRequirement { ending = EndingTypes.HugBoulder } };
        // The first step requires the HugBoulder ending, which is locked, so its 600 s delay never
        // runs. The second step has no requirements, so its 1 s delay runs in full, ending the
        // cinematic between the 0.5 s and 1.1 s checks.
        Cinematic(
            new ConditionalCinematicStep { requirements = locked, cinematicStep = Step<DelayCinematicStep>(("delay", 600f)) },
            new ConditionalCinematicStep { requirements = new ITriggerRequirement[0], cinematicStep = Step<DelayCinematicStep>(("delay", 1f)) }).Play();

        Engine.Run(.5f);
        Assert.True(GameplayDirector.instance.PauseDisabled);
        Engine.Run(.6f);
        Assert.False(GameplayDirector.instance.PauseDisabled);
    }

    [Fact]
    public void TheFirstRunOpensWithTheInitialCinematicAndTakesTheDayOffIfNothingHappens()
    {
        // On a fresh run, the full bed shows and pause is disabled within 0.1 s.
        PlayScene(InitialCinematic);
        Engine.Run(.1f);
        Assert.True(fullBed.activeSelf && GameplayDirector.instance.PauseDisabled);

        // Space is pressed, and after 2.5 s TakeTheDayOff is the only ending recorded.
        ReInput.controllers.Keyboard.Press(KeyCode.Space);
        Engine.Run(2.5f);
        Assert.Equal(new[] { EndingTypes.TakeTheDayOff }, endings);
    }

    [Fact]
    public void AnInputSkipsTheInitialCinematicOnceItsTextWasRead()
    {
        // With PickupAnvil unlocked and its cinematic text marked read, space ends the initial
        // cinematic once within 0.7 s, and no ending follows.
        Core.Get<IProgressionService>().UnlockEnding(EndingTypes.PickupAnvil);
        Core.Get<ISessionService>().SetCinematicTextReaded(EndingTypes.PickupAnvil);
        var ended = 0;
        PlayScene(InitialCinematic);
        Events.Subscribe<E_InitialCinematicEnded>(fullBed, () => ended++);
        Engine.Run(.5f);

        ReInput.controllers.Keyboard.Press(KeyCode.Space);
        Engine.Run(.7f);
        Assert.Equal(1, ended);
        Engine.Run(2f);
        Assert.Empty(endings);
    }

    [Fact]
    public void ARespawnOpensWithTheTornadoBringingTheHero()
    {
        // A pending respawn at (3, 0) with empty item, tile and boulder lists.
        Core.Get<ISessionService>().SetRespawn(new RespawnState
        {
            point = new Vector2(3, 0), respawnId = 1, items = new List<ItemTypes>(), removedTiles = new List<Vector3Int>(), removedBoulders = new List<int>()
        });
        var pedestals = 0;
        PlayScene(() =>
        {
            var cinematic = Cinematic(new TornadoOfTimeCinematicStep());
            cinematic.gameObject.AddComponent<RespawnCinematicBehaviour>();
            var tornado = new GameObject("Tornado");
            tornado.SetActive(false);
            tornado.AddComponent<SpriteRenderer>();
            // The tornado's time is set to 1 s while the object is inactive.
            Set(tornado.AddComponent<TornadoOfTime>(), "time", 1f);
            tornado.SetActive(true);
            Events.Subscribe<E_DeactivateCurrentPedestal>(tornado, () => pedestals++);
        });
        var tornadoRenderer = GameObject.Find("Tornado").GetComponent<SpriteRenderer>();
        // At 0.3 s the hero is hidden and the tornado is drawn. By 0.8 s the hero shows, one
        // pedestal deactivation has been raised and pause is enabled again. By 1.2 s the tornado
        // renderer is off.
        Engine.Run(.3f);
        Assert.False(hero.Visible);
        Assert.True(tornadoRenderer.enabled);

        Engine.Run(.5f);
        Assert.True(hero.Visible);
        Assert.Equal(1, pedestals);
        Assert.False(GameplayDirector.instance.PauseDisabled);
        Engine.Run(.4f);
        Assert.False(tornadoRenderer.enabled);
    }
}
