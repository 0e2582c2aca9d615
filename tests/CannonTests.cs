/*
 * Exercises the cannon, the cannon shop and the boulder manager inside a world scene. Each test
 * builds its objects by hand, drives them by sending trigger messages with the hero's collider,
 * then advances the engine clock and checks the hero, the covers tilemap, progression and endings.
 * PlayCannonScene must run before BuildCannon, because it fills the shared covers field and gives
 * the hero its launchable component. The asserted times are measured against the two-second path
 * that BuildCannon gives every cannon.
 */
using System.Collections.Generic;
using Bridavia;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

public class CannonTests : WorldSceneTest
{
    /// <summary>
    /// Filled by PlayCannonScene. Its colour alpha is read to check that the covers go fully
    /// transparent during a flight and return to 1 afterwards.
    /// </summary>
    Tilemap covers;

    /// <summary>The scene of a cannon: covers over the level, a shake preset, and the hero launchable.</summary>
    void PlayCannonScene() => PlayScene(() =>
    {
        var coversObject = new GameObject("Covers");
        covers = coversObject.AddComponent<Tilemap>();
        // Set writes the named field, here handing the new TilemapManager the covers manager that
        // sits on the same object as the covers tilemap.
        Set(new GameObject("Tilemaps").AddComponent<TilemapManager>(), "transparentCoversTilemap", coversObject.AddComponent<TilemapCoversManager>());
        // Adds one default ScriptableObject preset to the camera's shake preset list.
        proCamera.GetComponent<ProCamera2DShake>().ShakePresets.Add(ScriptableObject.CreateInstance<ShakePreset>());
        Set(hero, "launchable", hero.gameObject.AddComponent<HeroLaunchable>());
        Chat();
    });

    /// <summary>
    /// Builds the cannon inactive, fills every reference it reads, then activates it and runs one
    /// frame, so its start-up has run before a test sends a trigger. requirementsToFail is passed
    /// straight through; the first test gives none and expects a clean flight.
    /// </summary>
    Cannon BuildCannon(params ITriggerRequirement[] requirementsToFail)
    {
        var cannonObject = new GameObject("Cannon");
        // Because the object is inactive, adding components defers their Awake and OnEnable until
        // SetActive(true), when all fields are already filled.
        cannonObject.SetActive(false);
        cannonObject.AddComponent<BoxCollider2D>();
        var cannon = cannonObject.AddComponent<Cannon>();
        cannon.ps = cannonObject.AddComponent<ParticleSystem>();
        cannon.trail = Child(cannonObject, "Trail");
        cannon.path = cannonObject.AddComponent<DOTweenPath>();
        // There are two waypoints, and the flight ends at (10, 5), which is the landing position
        // the tests expect.
        cannon.path.wps = new List<Vector3> { new Vector3(0, 5), new Vector3(10, 5) };
        cannon.path.duration = 2;
        cannon.shootSoundSource = cannonObject.AddComponent<AudioSource>();
        cannon.fiuuuSoundSource = Child(cannonObject, "Fiuuu").AddComponent<AudioSource>();
        cannon.itemsToLaunch = new ItemTypes[0];
        cannon.requirementsToFail = requirementsToFail;
        cannonObject.SetActive(true);
        // One frame lets the freshly activated cannon initialise before the caller uses it.
        Engine.Frame();
        return cannon;
    }

    [Fact]
    public void ACannonShootsTheHeroAlongItsPathAndUnlocksItsMilestone()
    {
        PlayCannonScene();
        var cannon = BuildCannon();

        // Simulates the hero entering the cannon's trigger. Pause is expected to be disabled at
        // once.
        cannon.SendMessage("OnTriggerEnter2D", heroCollider);
        Assert.True(GameplayDirector.instance.PauseDisabled);
        // At 1.4 s, still inside the 2 s path, the hero is launched and hidden. The covers alpha
        // is 0, the particle system has emitted 30 particles, and the CannonUsed milestone is
        // unlocked.
        Engine.Run(1.4f);
        Assert.True(hero.Launched);
        Assert.False(hero.Visible);
        Assert.Equal(0, covers.color.a);
        Assert.Equal(30, cannon.ps.Emitted);
        Assert.True(Core.Get<IProgressionService>().IsMilestoneUnlocked(MilestoneTypes.CannonUsed));

        // After another 2.1 s (3.5 s in total) the flight is over. The hero stands on the last
        // waypoint, visible and with input enabled, the covers are opaque again, and the flight
        // sound played exactly once.
        Engine.Run(2.1f);
        Assert.Equal(new Vector3(10, 5), hero.transform.position);
        Assert.False(hero.Launched);
        Assert.True(hero.Visible && hero.character.InputEnabled);
        Assert.Equal(1, covers.color.a);
        Assert.Equal(1, cannon.fiuuuSoundSource.PlayCount);
    }

    [Fact]
    public void ACannonFailsWhenItsRequirementsHoldUnlessTheHeroCarriesTheShotgun()
    {
        PlayCannonScene();
        // The cannon's fail requirement is the bomb, and the hero carries both the bomb and the
        // shotgun.
        var cannon = BuildCannon(new ItemRequirement { item = ItemTypes.Bomb });
        Carry<CharacterItem_Bomb>(ItemTypes.Bomb);
        Carry<CharacterItem_Shotgun>(ItemTypes.Shotgun);

        // With the shotgun carried, the shot does not fail, and after 3.5 s the hero is at the
        // path's end.
        cannon.SendMessage("OnTriggerEnter2D", heroCollider);
        Engine.Run(3.5f);
        Assert.Equal(new Vector3(10, 5), hero.transform.position);

        // Once the shotgun is removed, the bomb requirement alone decides. The hero stays at the
        // cannon's position, is not launched, and FaultyCannonShot is the only ending recorded.
        hero.RemoveTreasure(ItemTypes.Shotgun);
        cannon.SendMessage("OnTriggerEnter2D", heroCollider);
        Engine.Run(3.5f);
        Assert.Equal(cannon.transform.position, hero.transform.position);
        Assert.False(hero.Launched);
        Assert.Equal(new[] { EndingTypes.FaultyCannonShot }, endings);
    }

    [Fact]
    public void TheCannonShopSellsACannonForFiveGemsOnce()
    {
        PlayCannonScene();
        var cannons = new GameObject("Cannons");
        cannons.SetActive(false);
        // The dictionary holds only the Town cannon and is assigned while the object is inactive,
        // before the manager's activation runs.
        cannons.AddComponent<CannonsManager>().cannons = new Dictionary<CannonType, GameObject> { { CannonType.Town, Child(cannons, "Town") } };
        cannons.SetActive(true);
        var shop = new GameObject("Shop", typeof(SpriteRenderer)).AddComponent<CannonShop>();
        Set(shop, "requiredRupees", 5);
        Set(shop, "cannonToUnlock", CannonType.Town);
        // Each text field gets its own field name as its text, so the chat balloon shows which
        // message the shop picked.
        foreach (var text in new[] { "takeTheBagText", "notEnoughRupeesText", "sellCannonText", "alreadyAcquiredText" }) Set(shop, text, text);
        // Walks the hero into the shop, waits 0.3 s, walks out, and returns whatever the chat
        // balloon text then reads.
        string Said()
        {
            shop.SendMessage("OnTriggerEnter2D", heroCollider);
            Engine.Run(0.3f);
            shop.SendMessage("OnTriggerExit2D", heroCollider);
            return ChatManager.instance.text.text;
        }

        // With no bag, the shop asks for one. 4 rupees is under the required 5. Adding 2 makes 6,
        // and the sale leaves 6 - 5 = 1. A further visit reports the cannon already acquired.
        Assert.Equal("takeTheBagText", Said());
        var bag = Carry<CharacterItem_Bag>(ItemTypes.Bag);
        bag.AddRupees(4);
        Assert.Equal("notEnoughRupeesText", Said());
        bag.AddRupees(2);
        Assert.Equal("sellCannonText", Said());
        Assert.Equal(1, bag.CurrentAmount);
        Assert.Equal("alreadyAcquiredText", Said());

        // After a boot, a new manager holding only Castle hides that child. Town, bought before
        // the boot, and Beach both report available, while Castle does not.
        Boot();
        var manager = new GameObject("Manager");
        manager.SetActive(false);
        manager.AddComponent<CannonsManager>().cannons = new Dictionary<CannonType, GameObject> { { CannonType.Castle, Child(manager, "Castle") } };
        manager.SetActive(true);
        Assert.False(manager.transform.Find("Castle").gameObject.activeSelf);
        Assert.True(CannonsManager.instance.IsCannonAvailable(CannonType.Town));
        Assert.True(CannonsManager.instance.IsCannonAvailable(CannonType.Beach));
        Assert.False(CannonsManager.instance.IsCannonAvailable(CannonType.Castle));
    }

    [Fact]
    public void ExplodedBouldersStayAwayInTheRunThatStartsFromARespawn()
    {
        // Reassigned by every Boulders call, so the asserts always read the groups of the latest
        // gameplay run.
        GameObject[] groups = null;
        void Boulders()
        {
            var manager = new GameObject("Boulders").AddComponent<BoulderManager>();
            groups = new[] { Child(manager.gameObject, "A"), Child(manager.gameObject, "B") };
            foreach (var group in groups) Child(group, "Piece").AddComponent<Boulder>();
        }
        PlayGameplay(Boulders);
        // Explodes the boulder in group B, waits 1.1 s, then sets a respawn point, so the next
        // PlayGameplay starts from that respawn.
        groups[1].GetComponentInChildren<Boulder>().Explode();
        Engine.Run(1.1f);
        GameplayDirector.SetRespawnPoint(Vector3.zero, 0);

        // The rebuilt scene keeps group A active but deactivates group B, the group whose boulder
        // exploded in the previous run.
        PlayGameplay(Boulders);
        Assert.True(groups[0].activeSelf);
        Assert.False(groups[1].activeSelf);
    }
}
