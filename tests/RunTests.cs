/*
 * Checks how a gameplay run ends, and how the whistle of time sets where the next run starts.
 * EndTrigger builds a trigger whose launcher names the ending. Tests stand in for the hero
 * touching it by sending OnTriggerEnter2D with the hero's collider, and the endings list collects
 * each ending launched. Endings are also launched through an enemy's damage, the director's
 * LoadEnding with a delay and an actionable object. Disabled endings and requests that come after
 * one is pending launch nothing. The pedestal tests carry items into a second PlayGameplay and
 * read the session service's respawn state.
 */
using System.Collections.Generic;
using Bridavia;
using PlatformerPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;
using Xunit;

public class RunTests : GameplayTest
{
    /// <summary>
    /// Adding EndTrigger already leaves an EndLauncher on the object; both are set while the object
    /// is inactive, so they read the ending and the fall flag when they wake.
    /// </summary>
    EndTrigger EndTrigger(EndingTypes ending, bool isFallEnding = false)
    {
        var end = new GameObject("End");
        end.SetActive(false);
        var trigger = end.AddComponent<EndTrigger>();
        end.GetComponent<EndLauncher>().ending = ending;
        Set(trigger, "isFallEnding", isFallEnding);
        end.SetActive(true);
        return trigger;
    }

    [Fact]
    public void EnteringAnEndTriggerFinalizesTheRunWithItsEnding()
    {
        Analytics.SentEvents.Clear();
        PlayGameplay();
        var end = EndTrigger(EndingTypes.JumpOffTheCliff);
        // The two seconds played before the end become the playing_time sent to analytics and the
        // saved time played, each checked to one decimal.
        Engine.Run(2);

        end.SendMessage("OnTriggerEnter2D", heroCollider);
        Engine.Frame();

        Assert.Equal(new[] { EndingTypes.JumpOffTheCliff }, endings);
        Assert.True(Core.Get<IProgressionService>().IsEndingUnlocked(EndingTypes.JumpOffTheCliff));
        Assert.Equal(2f, (float)Assert.Single(Analytics.SentEvents).parameters["playing_time"], 1);
        Assert.Equal(2f, Core.Get<IProgressionService>().GetCurrentTimePlaying(), 1);
    }

    [Fact]
    public void AnEnemyHurtingTheHeroLaunchesItsEnding()
    {
        PlayGameplay();
        var minion = new GameObject("Minion");
        minion.AddComponent<EndLauncher>().ending = EndingTypes.KilledByMinion;

        // The damage causer is an Enemy on an object whose launcher names the ending.
        hero.GetComponent<CharacterHealth>().Damage(new DamageInfo { DamageCauser = minion.AddComponent<Enemy>() });
        Engine.Frame();

        Assert.Equal(new[] { EndingTypes.KilledByMinion }, endings);
    }

    [Fact]
    public void DisabledEndingsFallsWithTheChickenAndLaterEndingsDoNotLaunch()
    {
        PlayGameplay();
        GameplayDirector.instance.disabledEndings.Add(EndingTypes.StabDragon);
        // StabDragon is disabled, so loading it launches nothing.
        GameplayDirector.LoadEnding(EndingTypes.StabDragon);
        Carry<CharacterItem_Chicken>(ItemTypes.Chicken);
        // A fall ending, entered and then stayed in while the hero carries the chicken, launches
        // nothing.
        var fall = EndTrigger(EndingTypes.JumpOffTheCliff, isFallEnding: true);
        fall.SendMessage("OnTriggerEnter2D", heroCollider);
        fall.triggerType = TriggerType.Stay;
        fall.SendMessage("OnTriggerStay2D", heroCollider);
        Engine.Run(1);
        Assert.Empty(endings);

        GameplayDirector.LoadEnding(EndingTypes.FallIntoLava, 0.5f);
        // FallIntoLava is requested first with a 0.5 second delay, and the later HugDragon request
        // is dropped: at 0.4 seconds nothing has launched, at 0.6 only FallIntoLava has.
        GameplayDirector.LoadEnding(EndingTypes.HugDragon);
        Engine.Run(0.4f);
        Assert.Empty(endings);
        Engine.Run(0.2f);
        Assert.Equal(new[] { EndingTypes.FallIntoLava }, endings);
    }

    [Fact]
    public void ActingOnAnActionableEndingRunsItsActionAndLaunchesIt()
    {
        PlayGameplay();
        var button = TouchControls();
        var end = new GameObject("Bed");
        end.SetActive(false);
        var actionable = end.AddComponent<ActionableEnding>();
        end.AddComponent<EndLauncher>().ending = EndingTypes.TakeTheDayOff;
        var onAction = new UnityEvent();
        int actions = 0;
        onAction.AddListener(() => actions++);
        Set(actionable, "onAction", onAction);
        // With this flag set, acting on the ending is expected to hide the hero.
        Set(actionable, "dissapearHero", true);
        end.SetActive(true);
        Engine.Frame();

        end.SendMessage("OnTriggerEnter2D", heroCollider);
        // The touch button press runs the action once at once, while the ending itself launches on
        // the next frame.
        Press(button);

        Assert.Equal(1, actions);
        Assert.False(hero.Visible);
        Engine.Frame();
        Assert.Equal(new[] { EndingTypes.TakeTheDayOff }, endings);
    }

    /// <summary>Two whistle pedestals under their manager; the second respawns at (7, 2).</summary>
    WhistlePedestal[] Pedestals()
    {
        var manager = new GameObject("Pedestals");
        manager.SetActive(false);
        // The manager holds the AudioSource whose play count shows whether an activation played a
        // sound.
        manager.AddComponent<AudioSource>();
        manager.AddComponent<PedestalManager>();
        var pedestals = new WhistlePedestal[2];
        for (int i = 0; i < 2; i++)
        {
            var pedestal = Child(manager, "Pedestal" + i);
            pedestal.AddComponent<Animator>();
            pedestals[i] = pedestal.AddComponent<WhistlePedestal>();
            Set(pedestals[i], "particles", pedestal.AddComponent<ParticleSystem>());
            var point = Child(pedestal, "Respawn");
            // Pedestal 0 respawns at (0, 2) and pedestal 1 at (7, 2).
            point.transform.position = new Vector3(7 * i, 2);
            Set(pedestals[i], "respawnPoint", point.transform);
        }
        manager.SetActive(true);
        return pedestals;
    }

    [Fact]
    public void AWhistlePedestalSetsWhereTheNextRunStarts()
    {
        var session = Core.Get<ISessionService>();
        PlayGameplay();
        Carry<CharacterItem_WhistleOfTime>(ItemTypes.Whistle);
        Carry<CharacterItem_Sword>(ItemTypes.Sword);
        var pedestal = Pedestals()[1];
        pedestal.SendMessage("OnTriggerEnter2D", heroCollider);
        // Entering makes the pedestal the hero's current interactable.
        Assert.Same(pedestal, hero.Interactable);

        hero.Interactable.Interact();
        // 1.1 seconds lets the activation finish; the session then holds a respawn and the hero no
        // longer has an interactable.
        Engine.Run(1.1f);

        Assert.True(session.HasRespawn());
        Assert.Null(hero.Interactable);
        Assert.True(pedestal.GetComponent<Animator>().GetBool("Activated"));

        int cinematics = 0;
        WhistlePedestal[] next = null;
        // The setup runs inside the new run's scene, so the respawn finds these pedestals and the
        // cinematic listener.
        PlayGameplay(() =>
        {
            next = Pedestals();
            Events.Subscribe<E_TriggerRespawnCinematic>(new GameObject("Cinematic"), () => cinematics++);
        });

        // The new run starts at pedestal 1's respawn point with the carried items. The pedestal is
        // already activated without playing its sound, one respawn cinematic runs, and index 1 is
        // recorded as used.
        Assert.Equal(new Vector3(7, 2), hero.transform.position);
        Assert.True(hero.HasItem(ItemTypes.Whistle) && hero.HasItem(ItemTypes.Sword));
        Assert.True(next[1].GetComponent<Animator>().GetBool("Activated"));
        Assert.Equal(0, next[1].transform.parent.GetComponent<AudioSource>().PlayCount);
        Assert.Equal(1, cinematics);
        Assert.Equal(new List<int> { 1 }, session.GetRespawnsUsed());
    }

    [Fact]
    public void SacrificingTheWhistleDropsTheRespawn()
    {
        var session = Core.Get<ISessionService>();
        PlayGameplay();
        var whistle = Carry<CharacterItem_WhistleOfTime>(ItemTypes.Whistle);
        // Using the whistle while pedestals are present also records a respawn after 1.1 seconds.
        hero.UseItem(ItemTypes.Whistle, 0);
        Pedestals();
        Engine.Run(1.1f);
        Assert.True(session.HasRespawn());

        // Preparing to sacrifice the whistle clears that respawn at once.
        whistle.PrepareToSacrifice();

        Assert.False(session.HasRespawn());
    }
}
