/*
 * Checks gameplay hazards and props in the scene built by GameplayTest: lava and the trinket,
 * closing spikes, cold water, a jump counter, repeated sword hits, stop triggers and the path of
 * faith, dark stone areas, grass that sways and can be cut, pushable bodies, and the bed. Areas
 * are driven by sending trigger and damage messages directly, and endings are read from the list
 * the base class collects.
 */
using System.Collections.Generic;
using Bridavia;
using I2.Loc;
using PlatformerPro;
using UnityEngine;
using Xunit;

public class HazardTests : GameplayTest
{
    /// <summary>
    /// A CharacterItem subclass with nothing added, so an item type without its own class can still
    /// be put in the hero's hands.
    /// </summary>
    class PlainItem : CharacterItem { }

    /// <summary>An item of a type that has no class of its own (trinket, dark stone), put in the hero's hands.</summary>
    CharacterItem Give(ItemTypes type)
    {
        // The item is placed under the hero's items container, its type is set through reflection
        // and it is added to currentItems directly, with no pick event.
        var item = Child(hero.ItemsContainer.gameObject, type.ToString()).AddComponent<PlainItem>();
        Set(item, "itemType", type);
        hero.currentItems.Add(item);
        return item;
    }

    T Area<T>(string name, EndingTypes ending = EndingTypes.None) where T : Component
    {
        var area = new GameObject(name);
        // The area is kept inactive until its collider, optional EndLauncher and T are all added.
        area.SetActive(false);
        area.AddComponent<BoxCollider2D>();
        if (ending != EndingTypes.None) area.AddComponent<EndLauncher>().ending = ending;
        var component = area.AddComponent<T>();
        area.SetActive(true);
        return component;
    }

    List<string> Narrations()
    {
        var heard = new List<string>();
        // Records the text key of each narration, in order.
        Events.Subscribe<E_Narrate>(new GameObject("Narrator"), e => heard.Add(e.text));
        return heard;
    }

    [Fact]
    public void LavaBurnsTheHeroUnlessHeCarriesTheTrinket()
    {
        PlayGameplay();
        var lava = Area<LavaArea>("Lava");
        // With the trinket carried, entering the lava moves the hero to the respawn point at (4,
        // 4) instead of ending the run.
        Set(lava, "trinketRespawn", new GameObject("Respawn") { transform = { position = new Vector3(4, 4) } }.transform);
        var trinket = Give(ItemTypes.LavaTrinket);
        lava.SendMessage("OnTriggerEnter2D", heroCollider);
        Assert.Equal(new Vector3(4, 4), hero.transform.position);

        hero.currentItems.Remove(trinket);
        lava.SendMessage("OnTriggerEnter2D", heroCollider);
        // Without the trinket, the hero's input is blocked at once, and the FallIntoLava ending
        // follows within 0.6 seconds.
        Assert.Equal(HeroInputState.Blocked, hero.InputState);
        Engine.Run(0.6f);
        Assert.Equal(new[] { EndingTypes.FallIntoLava }, endings);
    }

    [Fact]
    public void TheSpikesCrushOnTheHerosSideOnce()
    {
        PlayGameplay();
        hero.transform.position = new Vector3(2, 0);
        var spikes = new GameObject("Spikes").AddComponent<SpikesManager>();
        spikes.leftSpike = new GameObject("Left");
        // The hero is at x = 2, between the left spike at x = 0 and the right spike at x = 9.
        spikes.rightSpike = new GameObject("Right") { transform = { position = new Vector3(9, 0) } };
        var bodies = new[] { Child(spikes.leftSpike, "Body"), Child(spikes.rightSpike, "Body") };
        foreach (var body in bodies) body.SetActive(false);

        spikes.SendMessage("Activate_");
        Engine.Run(0.5f);
        spikes.Crush(-4);
        Engine.Run(0.6f);

        // Both spike bodies are turned on, and the spikes end at x = 3.5 and x = 4.5. The hero is
        // blocked, and WrongLever2 is triggered exactly once.
        Assert.True(bodies[0].activeSelf && bodies[1].activeSelf);
        Assert.Equal(new[] { 3.5f, 4.5f }, new[] { spikes.leftSpike.transform.position.x, spikes.rightSpike.transform.position.x });
        Assert.Equal(HeroInputState.Blocked, hero.InputState);
        Assert.Equal(new[] { EndingTypes.WrongLever2 }, endings);
    }

    [Fact]
    public void StandingStillInColdWaterLaunchesItsEndingOnce()
    {
        PlayGameplay();
        var water = Area<SwimAreaHypothermia>("Water", EndingTypes.StayInTheWater);
        Set(water, "timeToTriggerEnding", 1f);
        // With the ending disabled, 2 seconds in the water, past the 1-second limit, only log
        // "Ending disabled" once.
        GameplayDirector.instance.disabledEndings.Add(EndingTypes.StayInTheWater);
        water.SendMessage("OnTriggerEnter2D", heroCollider);
        Engine.Run(2);
        Assert.Single(log, line => line.Contains("Ending disabled"));

        GameplayDirector.instance.disabledEndings.Clear();
        // Leaving and re-entering restarts the timer. Walking right for 1.5 seconds launches
        // nothing, even past the limit, and 1.1 seconds standing still then launches
        // StayInTheWater.
        water.SendMessage("OnTriggerExit2D", heroCollider);
        water.SendMessage("OnTriggerEnter2D", heroCollider);
        hero.EnableAutomaticInput();
        hero.automaticInput.currentKey = AutomaticInputKey.Right;
        Engine.Run(1.5f);
        Assert.Empty(endings);
        hero.automaticInput.currentKey = AutomaticInputKey.None;
        Engine.Run(1.1f);
        Assert.Equal(new[] { EndingTypes.StayInTheWater }, endings);
    }

    [Fact]
    public void FallingIntoTheJumpCounterTooOftenLaunchesItsEnding()
    {
        PlayGameplay();
        var counter = Area<JumpCounterArea>("Dunes", EndingTypes.MultipleDesertJumps);
        // With maxJumps at 2, the first entry has no downward velocity and the second, while
        // falling, launches nothing. The third entry, also while falling, launches the ending.
        Set(counter, "maxJumps", 2);
        counter.SendMessage("OnTriggerEnter2D", heroCollider);
        hero.character.SetVelocityY(-1);
        counter.SendMessage("OnTriggerEnter2D", heroCollider);
        Engine.Frame();
        Assert.Empty(endings);
        hero.character.SetVelocityY(-1);
        counter.SendMessage("OnTriggerEnter2D", heroCollider);
        Engine.Frame();
        Assert.Equal(new[] { EndingTypes.MultipleDesertJumps }, endings);
    }

    [Fact]
    public void TheSadistEndingNeedsTenSeparateSwordHits()
    {
        PlayGameplay();
        var dummy = new GameObject("Dummy").AddComponent<SadismDetector>();
        dummy.endingAtZeroHealth = EndingTypes.StabMinionMultipleTimes;
        Engine.Run(0.3f);
        // Each round sends two sword hits in the same frame and then waits 0.3 seconds. The ending
        // comes only after 10 rounds, so the 20 OnDamage calls count as 10 separate hits.
        for (int hit = 1; hit <= 10; hit++)
        {
            // At the start of the ninth round, after eight rounds of hits, no ending may have been
            // launched yet.
            if (hit == 9) Assert.Empty(endings);
            dummy.SendMessage("OnDamage", new Damage { item = ItemTypes.Sword });
            dummy.SendMessage("OnDamage", new Damage { item = ItemTypes.Sword });
            Engine.Run(0.3f);
        }
        Engine.Run(0.3f);
        Assert.Equal(new[] { EndingTypes.StabMinionMultipleTimes }, endings);
    }

    [Fact]
    public void StopTriggersHaltTheHeroAndThePathOfFaithHoldsOnlyWhileHeWalks()
    {
        PlayGameplay();
        var stop = Area<StopPlayerTrigger>("Stop");
        stop.SendMessage("OnTriggerEnter2D", heroCollider);
        // Inside a stop trigger the hero's input is disabled and his collider is turned off;
        // leaving the trigger enables input again.
        Assert.Equal(HeroInputState.Disabled, hero.InputState);
        Assert.False(heroCollider.enabled);
        stop.SendMessage("OnTriggerExit2D", heroCollider);
        Assert.Equal(HeroInputState.Enabled, hero.InputState);

        var path = new GameObject("Path").AddComponent<BoxCollider2D>();
        path.gameObject.AddComponent<PathOfFaith>();
        Engine.Frame();
        // The path's collider starts disabled while the hero stands still and turns on once he
        // walks left.
        Assert.False(path.enabled);
        hero.EnableAutomaticInput();
        hero.automaticInput.currentKey = AutomaticInputKey.Left;
        Engine.Run(0.1f);
        Assert.True(path.enabled);
    }

    [Fact]
    public void DarkStoneAreasDestroyTheStoneTheHeroCarries()
    {
        PlayGameplay();
        var heard = Narrations();
        var area = Area<DarkstoneArea>("DarkArea");
        Set(area, "destroyedDarkstoneParticlesPrefab", new GameObject("Particles"));
        Set(area, "messageKey", new LocalizedString("narrations/darkstone"));
        var subarea = Area<DarkStoneSubarea>("Subarea");
        Set(subarea, "baseArea", area);
        Set(subarea, "destroyedDarkstoneParticlesPrefab", new GameObject("SubParticles"));

        Give(ItemTypes.DarkStone);
        // Leaving the main area with the stone destroys it and sets isDarkStoneDestroyed on the
        // director.
        area.SendMessage("OnTriggerExit2D", heroCollider);
        Assert.False(hero.HasItem(ItemTypes.DarkStone));
        Assert.True(GameplayDirector.instance.isDarkStoneDestroyed);
        Give(ItemTypes.DarkStone);
        subarea.SendMessage("OnTriggerEnter2D", heroCollider);
        // Entering the subarea twice destroys the second stone once. Exactly one
        // "SubParticles(Clone)" appears, and in all two narrations are heard, one from each area.
        subarea.SendMessage("OnTriggerEnter2D", heroCollider);

        Assert.False(hero.HasItem(ItemTypes.DarkStone));
        Assert.Equal(new[] { "narrations/darkstone", "narrations/darkstone" }, heard);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("SubParticles("));
    }

    [Fact]
    public void GrassSwaysWhenPassedAndCuttingAllOfItUnlocksItsProgress()
    {
        PlayGameplay();
        var field = new GameObject("Field").AddComponent<MilestoneProgressionManager>();
        field.id = "CHICKEN_TO_THE_BARN";
        var blades = new List<DynamicGrass>();
        for (int i = 0; i < 2; i++)
        {
            var blade = Child(field.gameObject, "Grass");
            // Each blade gets a quad's four vertices so that the sway can be read from the mesh.
            blade.AddComponent<MeshFilter>().mesh.vertices = new[] { Vector3.zero, Vector3.up, Vector3.right, Vector3.one };
            blades.Add(blade.AddComponent<DynamicGrass>());
            blades[i].grassShardParticles = new GameObject("Shards");
        }
        Engine.Frame();
        var mesh = blades[0].GetComponent<MeshFilter>().mesh;
        // Once the hero passes, the top vertex moves while the base vertex stays at zero; after 3
        // seconds the top vertex is back in place.
        blades[0].SendMessage("OnTriggerExit2D", heroCollider);
        Engine.Run(0.2f);
        Assert.NotEqual(Vector3.up, mesh.vertices[1]);
        Assert.Equal(Vector3.zero, mesh.vertices[0]);
        Engine.Run(3);
        Assert.Equal(Vector3.up, mesh.vertices[1]);

        var progress = Core.Get<IOptionalProgressionService>();
        blades[0].SendMessage("OnDamage", new Damage());
        // Cutting one of the two blades is not enough. Only after the second is cut, and one frame
        // has run, is the field's progress unlocked and all the grass gone.
        Assert.False(progress.IsUnlocked(field.id));
        blades[1].SendMessage("OnDamage", new Damage());
        Engine.Frame();
        Assert.True(progress.IsUnlocked(field.id));
        Assert.Empty(Object.FindObjectsOfType<DynamicGrass>());
    }

    [Fact]
    public void PushablesFlyAwayFromWhatHitsThem()
    {
        PlayGameplay();
        var crate = new GameObject("Crate") { transform = { position = new Vector3(1, 0) } };
        var body = crate.AddComponent<Rigidbody2D>();
        var pushable = crate.AddComponent<PushableRigidbody>();
        pushable.Break();
        crate.SendMessage("OnDamage", new Damage { source = new GameObject("Hit") { transform = { position = new Vector3(2, 0) } }.transform });

        // Two forces are expected, in this order: (100, 100), then (-100, 100). The second points
        // away from the hit at x = 2, which lies to the right of the crate at x = 1.
        Assert.Equal(new[] { new Vector2(100, 100), new Vector2(-100, 100) }, body.Forces);
    }

    [Fact]
    public void TheBedHidesTheSleeperUntilHeLeavesAndLongSleepLaunchesItsEnding()
    {
        PlayGameplay();
        var bedObject = new GameObject("Bed") { transform = { position = new Vector3(3, 1) } };
        bedObject.AddComponent<SpriteRenderer>();
        bedObject.AddComponent<AudioSource>();
        var bed = bedObject.AddComponent<Bed>();
        bed.fullBedSprite = new Sprite { name = "Full" };
        bed.emptyBedSprite = new Sprite { name = "Empty" };
        bed.endingAfterWaitForSleep = EndingTypes.StayAfk;
        Engine.Frame();
        bool leave = false;

        bed.Activate(hero.gameObject, () => leave);
        // A second sleeper is ignored while the bed is in use: the hero stays in it, hidden, with
        // the full-bed sprite shown.
        bed.Activate(new GameObject("Other"), () => true);
        Engine.Run(1);
        Assert.Equal(bedObject.transform.position, hero.transform.position);
        Assert.False(hero.Visible);
        Assert.Same(bed.fullBedSprite, bedObject.GetComponent<SpriteRenderer>().sprite);
        leave = true;
        Engine.Frame();
        Assert.True(hero.Visible);
        Assert.Same(bed.emptyBedSprite, bedObject.GetComponent<SpriteRenderer>().sprite);
        // Leaving shows the hero, switches to the empty-bed sprite and plays the bed's sound
        // exactly once.
        Assert.Equal(1, bedObject.GetComponent<AudioSource>().PlayCount);

        leave = false;
        bed.Activate(hero.gameObject, () => leave);
        // Staying in bed for 10.1 seconds blocks the hero's input and launches StayAfk.
        Engine.Run(10.1f);
        Assert.Equal(HeroInputState.Blocked, hero.InputState);
        Assert.Equal(new[] { EndingTypes.StayAfk }, endings);
    }
}
