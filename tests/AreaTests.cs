/*
 * Plays the world scene and checks the area objects one scenario at a time. The scenarios are a
 * portal, the sacrifice altar, an activation area, the dragon ride, kill progression with a
 * breakable sign, the princess jump with the game-destruction fire, and an object that alters on
 * an event. Each scenario builds its objects inactive, fills their fields directly or through Set,
 * and activates them. It then sends the trigger, damage or event messages the hero would cause.
 * Time advances with Engine.Run or Engine.Frame, and the test asserts on hero state, rooms,
 * narrations and recorded endings.
 */
using System.Collections.Generic;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

public class AreaTests : WorldSceneTest
{
    /// <summary>
    /// The returned list keeps filling for as long as the Narrator object lives, so a test reads it
    /// after running the scenario to see every E_Narrate text raised since the call.
    /// </summary>
    List<string> Narrations()
    {
        var heard = new List<string>();
        Events.Subscribe<E_Narrate>(new GameObject("Narrator"), e => heard.Add(e.text));
        return heard;
    }

    [Fact]
    public void APortalTakesTheHeroAcrossBehindATransitionUntilTheShotgunIsPicked()
    {
        PlayWorld();
        rooms.Rooms.Add(new Room { ID = "Home" });
        rooms.Rooms.Add(new Room { ID = "Tower" });
        var portal = new GameObject("Portal").AddComponent<Portal>();
        portal.destination = new GameObject("Destination") { transform = { position = new Vector3(20, 3) } }.transform;
        portal.centerOnRoom = "Tower";

        // Standing in the trigger should offer the hero an Interactable, and using it starts the
        // crossing.
        portal.OnTriggerStay2D(heroCollider);
        hero.Interactable.Interact();
        Assert.Equal(HeroInputState.Disabled, hero.InputState);
        // By 0.6 s the hero is at the destination and the camera is in the Tower room, but
        // automatic room activation stays off until the transition ends by 1.1 s.
        Engine.Run(0.6f);
        Assert.Equal(new Vector3(20, 3), hero.transform.position);
        Assert.Equal("Tower", rooms.CurrentRoom.ID);
        Assert.False(rooms.AutomaticRoomActivation);
        Engine.Run(0.5f);
        Assert.True(rooms.AutomaticRoomActivation);
        Assert.Equal(HeroInputState.Enabled, hero.InputState);
        Assert.False(GameplayDirector.instance.PauseDisabled);

        Events.Trigger(new E_ShotgunPicked());
        // After E_ShotgunPicked, standing in the trigger offers nothing any more.
        portal.OnTriggerStay2D(heroCollider);
        Assert.Null(hero.Interactable);
    }

    [Fact]
    public void TheAltarTakesTheItemsLightsItsMarksAndBurnsTheDarkStone()
    {
        // The dark background is built inside PlayWorld so that it exists with its renderer set
        // when the world starts, and DarkBgController.instance can find it later.
        PlayWorld(() =>
        {
            var bg = new GameObject("DarkBg").AddComponent<DarkBgController>();
            Set(bg, "darkBackground", bg.gameObject.AddComponent<SpriteRenderer>());
        });
        var heard = Narrations();
        var altarObject = new GameObject("Altar");
        // The altar stays inactive until its emblem, narration and ending are set, so its
        // components start up with those references in place.
        altarObject.SetActive(false);
        altarObject.AddComponent<EndLauncher>().ending = EndingTypes.SacrificeEveryItem;
        var altar = altarObject.AddComponent<SacrificeAltar>();
        var emblem = Child(altarObject, "Emblem");
        for (int i = 0; i < 3; i++) Child(emblem, "Mark" + i);
        Set(altar, "sacrificeEmblem", emblem.transform);
        Set(altar, "destroyedDarkstoneNarration", new LocalizedString("narrations/darkstonedestroyed"));
        altarObject.SetActive(true);
        Carry<CharacterItem_Sword>(ItemTypes.Sword);
        Carry<CharacterItem_TetraGem>(ItemTypes.TetraGem);
        // The hero carries the sword and tetra gem and is given the dark stone. After the
        // sacrifice only the tetra gem should be left, fully opaque.
        Give(ItemTypes.DarkStone);

        altarObject.SendMessage("OnTriggerEnter2D", heroCollider);
        Assert.False(hero.character.InputEnabled);
        // At 4.6 s the sacrifice should be over, with input back, the narration heard once and all
        // three marks lit. The ending comes only after another 0.5 s.
        Engine.Run(4.6f);

        Assert.Equal(new[] { ItemTypes.TetraGem }, hero.currentItems.Select(i => i.ItemType));
        Assert.Equal(1, hero.currentItems[0].GetComponent<SpriteRenderer>().color.a);
        Assert.True(hero.character.InputEnabled);
        Assert.True(GameplayDirector.instance.isDarkStoneDestroyed);
        Assert.Equal(new[] { "narrations/darkstonedestroyed" }, heard);
        Assert.All(emblem.transform.Cast<Transform>(), mark => Assert.True(mark.gameObject.activeSelf));
        Assert.True(DarkBgController.instance.GetComponent<SpriteRenderer>().color.a < 1);
        Engine.Run(0.5f);
        Assert.Equal(new[] { EndingTypes.SacrificeEveryItem }, endings);
    }

    [Fact]
    public void AnActivationAreaTogglesSendsAndRemovesItsRoomOnce()
    {
        PlayWorld();
        rooms.Rooms.AddRange(new[] { new Room { ID = "A" }, new Room { ID = "B" }, new Room { ID = "C" } });
        // Tiles (0,0) and (1,0) exist, and only (0,0) is listed for removal, so the second tile
        // shows that removal is not wholesale.
        var tilemap = Leaves(new Vector3Int(0, 0), new Vector3Int(1, 0));
        var area = new GameObject("Area");
        area.SetActive(false);
        area.AddComponent<BoxCollider2D>();
        var activation = area.AddComponent<ActivationArea>();
        activation.itemsToDeactivate = new[] { new GameObject("Wall") };
        activation.itemsToActivate = new[] { new GameObject("Bridge") };
        activation.itemsToActivate[0].SetActive(false);
        activation.itemsToSendActivateMessage = new[] { new GameObject("Hint", typeof(LeversHint)) };
        activation.tilesToRemove = new List<Vector3Int> { new Vector3Int(0, 0) };
        // Room index 0 is "A". Enter, exit, enter and a direct Activate_ make four chances to act.
        // Only "A" may go, since removing index 0 twice would also drop "B".
        activation.roomToRemove = 0;
        area.SetActive(true);

        area.SendMessage("OnTriggerEnter2D", heroCollider);
        area.SendMessage("OnTriggerExit2D", heroCollider);
        area.SendMessage("OnTriggerEnter2D", heroCollider);
        activation.Activate_();

        Assert.Equal(new[] { "B", "C" }, rooms.Rooms.Select(r => r.ID));
        Assert.False(activation.itemsToDeactivate[0].activeSelf);
        Assert.True(activation.itemsToActivate[0].activeSelf);
        Assert.False(tilemap.HasTile(new Vector3Int(0, 0)));
        Assert.True(tilemap.HasTile(new Vector3Int(1, 0)));
        Assert.True(Get<bool>(activation.itemsToSendActivateMessage[0].GetComponent<LeversHint>(), "showing"));
    }

    [Fact]
    public void TheDragonCarriesTheHeroAlongItsPathAndLandsHim()
    {
        PlayWorld();
        var dragonObject = new GameObject("Dragon");
        dragonObject.SetActive(false);
        dragonObject.AddComponent<Animator>();
        dragonObject.AddComponent<NPC>();
        Child(dragonObject, "Fire");
        var ride = dragonObject.AddComponent<DragonRide>();
        ride.tweenPath = dragonObject.AddComponent<DOTweenPath>();
        // A two-waypoint path that the dragon takes 2 s to fly.
        ride.tweenPath.wps = new List<Vector3> { new Vector3(10, 5), new Vector3(20, 5) };
        ride.tweenPath.duration = 2;
        ride.rideTrigger = dragonObject.AddComponent<BoxCollider2D>();
        ride.killCollider = Child(dragonObject, "Kill").AddComponent<BoxCollider2D>();
        ride.heroLandPoint = new GameObject("Land") { transform = { position = new Vector3(22, 0) } }.transform;
        ride.onLonkUnridesDragon = new GameObject("Options").AddComponent<NarrationOptionLauncher>();
        dragonObject.SetActive(true);
        var options = 0;
        // The parameterless handler counts every E_Narrate, so the final count of one means the
        // options launcher fired once for the whole ride.
        Events.Subscribe<E_Narrate>(new GameObject("Narrator"), () => options++);

        ride.SendMessage("OnTriggerEnter2D", heroCollider);
        // The second enter while the ride is already starting must not begin another ride.
        ride.SendMessage("OnTriggerEnter2D", heroCollider);
        // At 3 s the hero rides as a child of the dragon, the Fly flag is set and chat is off.
        Engine.Run(3);
        Assert.Same(dragonObject.transform, hero.transform.parent);
        Assert.True(dragonObject.GetComponent<Animator>().GetBool("Fly"));
        Assert.False(ChatManager.Enabled);
        // After 7.2 s in all, the hero is unparented at the land point (22,0), with input, chat,
        // the kill collider and the NPC back on.
        Engine.Run(4.2f);

        Assert.Equal(new Vector3(22, 0), hero.transform.position);
        Assert.Null(hero.transform.parent);
        Assert.Equal(HeroInputState.Enabled, hero.InputState);
        Assert.True(ChatManager.Enabled && ride.killCollider.enabled && dragonObject.GetComponent<NPC>().enabled);
        Assert.Equal(1, options);
    }

    [Fact]
    public void KillingEveryMarkedEnemyShowsTheMessageAndABrokenSignSplitsItsText()
    {
        PlayWorld();
        var heard = Narrations();
        var group = new GameObject("Group").AddComponent<KillProgressionManager>();
        group.messageOnUnlock = KillProgressionManager.MessageType.Narration;
        group.text = new LocalizedString("narrations/allkilled");
        var marked = new[] { Child(group.gameObject, "A"), Child(group.gameObject, "B") };
        foreach (var enemy in marked) enemy.AddComponent<BoxCollider2D>().gameObject.AddComponent<OnDamageNotifyKillProgression>();
        // One frame lets the group and its marked children start up before any damage arrives.
        Engine.Frame();
        marked[0].SendMessage("OnDamage");
        // A damaged marked enemy loses its collider, and the message waits until every marked
        // enemy is hit.
        Assert.False(marked[0].GetComponent<Collider2D>().enabled);
        Assert.Empty(heard);
        marked[1].SendMessage("OnDamage");
        Assert.Equal(new[] { "narrations/allkilled" }, heard);

        var sign = new GameObject("Sign");
        sign.SetActive(false);
        sign.AddComponent<BoxCollider2D>();
        var chat = sign.AddComponent<DisplayChat>();
        chat.useString = true;
        chat.textToDisplay = "¿Keep out?";
        var braker = sign.AddComponent<PostBraker>();
        braker.SignMessageLeft = new GameObject("Left", typeof(DisplayChat));
        braker.SignMessageRight = new GameObject("Right", typeof(DisplayChat));
        braker.audioSource = sign.AddComponent<AudioSource>();
        // '¿' is excluded only at index 0, while '?' is excluded wherever it stands. With both
        // dropped, "¿Keep out?" is split into "Keep..." on the left piece and "... out" on the
        // right.
        braker.excludedCharacters = new PostBraker.CharacterExclussion[] { new PostBraker.IndexedCharacterExclussion { character = '¿', index = 0 }, new PostBraker.CharacterExclussion { character = '?' } };
        sign.SetActive(true);
        sign.SendMessage("OnDamage", new Damage { item = ItemTypes.Sword });

        Assert.Equal("Keep...", braker.SignMessageLeft.GetComponent<DisplayChat>().TextToDisplay);
        Assert.Equal("... out", braker.SignMessageRight.GetComponent<DisplayChat>().TextToDisplay);
        // The original sign's chat is switched off once the pieces take over.
        Assert.False(chat.enabled);
    }

    [Fact]
    public void ThePrincessJumpsAcrossOnceAndTheGameDestructionSetsFire()
    {
        PlayWorld();
        hero.transform.position = new Vector3(360, 8);
        var princess = Give(ItemTypes.Princess);
        var area = new GameObject("Gap") { transform = { position = new Vector3(370, 8) } };
        area.SetActive(false);
        area.AddComponent<BoxCollider2D>();
        var jump = area.AddComponent<PrincessJumpArea>();
        var jumping = new GameObject("Jumping", typeof(SpriteRenderer));
        var landed = Child(jumping, "Landed");
        landed.AddComponent<SpriteRenderer>();
        landed.SetActive(false);
        jumping.SetActive(false);
        Set(jump, "princessJumping", jumping);
        Set(jump, "velocity", 10f);
        area.SetActive(true);

        // Entering the gap hides the carried princess's sprite and starts the jump sprite.
        area.SendMessage("OnTriggerEnter2D", heroCollider);
        Assert.False(princess.GetComponent<SpriteRenderer>().enabled);
        Engine.Run(2);
        // After 2 s the jump sprite has landed at this exact point, mirrored on x, with its landed
        // child shown.
        Assert.Equal(new Vector3(365.956f, 7.404415f), jumping.transform.position);
        Assert.Equal(-1, jumping.transform.localScale.x);
        Assert.True(landed.activeSelf);
        // A second entry after landing must leave the sprite where it landed.
        area.SendMessage("OnTriggerEnter2D", heroCollider);
        Engine.Run(1);
        Assert.Equal(new Vector3(365.956f, 7.404415f), jumping.transform.position);

        var fire = new GameObject("Village").AddComponent<NPCExplossion>();
        fire.fireParticles = fire.gameObject.AddComponent<ParticleSystem>();
        Events.Trigger(new E_DestroyGame());
        // 1.1 s after E_DestroyGame the village fire particles are playing.
        Engine.Run(1.1f);
        Assert.True(fire.fireParticles.isPlaying);
    }

    [Fact]
    public void AnObjectAltersWhenItsEventComesAndItsRestrictionsHold()
    {
        PlayWorld();
        var sign = new GameObject("Sign");
        sign.SetActive(false);
        var alter = sign.AddComponent<AlterWithEvent>();
        Set(alter, "eventType", new E_UIInputAdjustmentModeChanged());
        Set(alter, "alterationType", ProgressAlterationType.HideIfTrue);
        Set(alter, "restrictions", new ITriggerRequirement[] { new ItemRequirement { item = ItemTypes.Map } });
        sign.SetActive(true);

        // With HideIfTrue and a map requirement, the event hides the sign only while the hero
        // carries the map, so the first event leaves it shown.
        Events.Trigger(new E_UIInputAdjustmentModeChanged());
        Assert.True(sign.activeSelf);
        Carry<CharacterItem_Map>(ItemTypes.Map);
        Events.Trigger(new E_UIInputAdjustmentModeChanged());
        Assert.False(sign.activeSelf);
    }
}
