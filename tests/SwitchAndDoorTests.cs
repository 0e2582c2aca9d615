/*
 * Exercises level mechanics inside a running gameplay scene: switches and switch areas, the
 * weighted big-door plate, hinged doors, deploying and breaking bridges, and breakable blocks,
 * grates and pots. Each test assembles components on bare GameObjects, mostly inactive until their
 * fields are set so that Awake runs with them. It then calls their collision and damage handlers
 * with SendMessage and advances time with Engine. Results are read from transforms, sprites,
 * physics bodies, tiles and the endings list.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

public class SwitchAndDoorTests : GameplayTest
{
    /// <summary>
    /// Idle and walking sprites and animators live on child objects, and the lord is activated only
    /// after every field is assigned.
    /// </summary>
    DarkLord DarkLord()
    {
        var lord = new GameObject("DarkLord");
        lord.SetActive(false);
        var darkLord = lord.AddComponent<DarkLord>();
        darkLord.idleSprite = Child(lord, "Idle").AddComponent<SpriteRenderer>();
        darkLord.walkingSprite = Child(lord, "Walking").AddComponent<SpriteRenderer>();
        darkLord.idleAnimator = darkLord.idleSprite.gameObject.AddComponent<Animator>();
        darkLord.walkingAnimator = darkLord.walkingSprite.gameObject.AddComponent<Animator>();
        lord.SetActive(true);
        return darkLord;
    }

    [Fact]
    public void ASwitchHitOrEnteredSendsActivateToItsTargets()
    {
        PlayGameplay();
        var lord = DarkLord();
        var hint = new GameObject("Hint").AddComponent<LeversHint>();
        var dot = Child(hint.gameObject, "Dot");
        var lever = new GameObject("Switch");
        lever.SetActive(false);
        lever.AddComponent<SpriteRenderer>();
        lever.AddComponent<BoxCollider2D>();
        var leverSwitch = lever.AddComponent<Switch>();
        // The hint object is an extra target that also receives activation. The switch flips
        // vertically when used and resets after timeToRecycle, 1 s.
        leverSwitch.target = lord.gameObject;
        leverSwitch.extraTargets = new[] { hint.gameObject };
        leverSwitch.switchEffect = SwitchEffect.VerticalFlip;
        leverSwitch.timeToRecycle = 1;
        lever.SetActive(true);
        Engine.Frame();

        // A sword hit leaves the lord idle. The hero entering the trigger activates him: he walks,
        // his walking animator is enabled and his idle sprite is hidden.
        lever.SendMessage("OnDamage", new Damage { item = ItemTypes.Sword });
        Assert.False(lord.isWalking);
        lever.SendMessage("OnTriggerEnter2D", heroCollider);
        Assert.True(lord.isWalking && lord.walkingAnimator.enabled && !lord.idleSprite.enabled);
        // The hint shows its dot one frame after activation.
        Engine.Frame();
        Assert.True(dot.activeSelf);
        // VerticalFlip sets scale y to -1. After 1.1 s, past the 1 s recycle time, it is back to
        // 1.
        Assert.Equal(-1, lever.transform.localScale.y);
        Engine.Run(1.1f);
        Assert.Equal(1, lever.transform.localScale.y);

        // The area's target carries DisableEnding for HugDarkLord, so once the hero has entered,
        // loading that ending records nothing.
        var area = new GameObject("Area");
        area.AddComponent<BoxCollider2D>();
        area.AddComponent<SwitchArea>().target = Child(area, "Disable");
        area.GetComponent<SwitchArea>().target.AddComponent<DisableEnding>().endingType = EndingTypes.HugDarkLord;
        area.SendMessage("OnTriggerEnter2D", heroCollider);
        GameplayDirector.LoadEnding(EndingTypes.HugDarkLord);
        Engine.Frame();
        Assert.Empty(endings);
    }

    [Fact]
    public void TheHerosWeightOpensTheBigDoorUntilHeStepsOff()
    {
        PlayGameplay();
        var plate = new GameObject("BigDoorSwitch");
        plate.SetActive(false);
        var bigDoor = plate.AddComponent<BigDoorSwitch>();
        bigDoor.switchTransform = Child(plate, "Plate").transform;
        bigDoor.doorTransform = new GameObject("Door").transform;
        bigDoor.doorOpening = plate.AddComponent<AudioSource>();
        bigDoor.doorClosing = Child(plate, "Closing").AddComponent<AudioSource>();
        plate.SetActive(true);
        Engine.Frame();

        // With the chicken carried, staying on the plate for 4.1 s lifts the door to 1.6, which is
        // 0.4 per second over 4 s. It also parents the hero to the plate.
        Carry<CharacterItem_Chicken>(ItemTypes.Chicken);
        plate.SendMessage("OnTriggerStay2D", heroCollider);
        Engine.Run(4.1f);
        Assert.Equal(0.4f * 4, bigDoor.doorTransform.position.y, 2);
        Assert.Same(plate.transform, hero.transform.parent);

        // A crate staying on the plate does not hold the door once the hero leaves. 1.1 s later
        // the door is back at 0 and the hero is unparented.
        plate.SendMessage("OnTriggerStay2D", new GameObject("Crate").AddComponent<BoxCollider2D>());
        plate.SendMessage("OnTriggerExit2D", heroCollider);
        Engine.Run(1.1f);
        Assert.Equal(0, bigDoor.doorTransform.position.y, 2);
        Assert.Null(hero.transform.parent);

        // Activate_ on the plate leads to the PrincessToDesertGate ending within a second.
        plate.SendMessage("Activate_");
        Engine.Run(1);
        Assert.Equal(new[] { EndingTypes.PrincessToDesertGate }, endings);
    }

    [Fact]
    public void DoorsOpenForTheHeroAndAKickBreaksThemLoose()
    {
        PlayGameplay();
        // The hero starts at x = -2, left of the door; the break force below is expected to point
        // away from him.
        hero.transform.position = new Vector3(-2, 0);
        var doorObject = new GameObject("Door");
        doorObject.SetActive(false);
        doorObject.AddComponent<SpriteRenderer>();
        doorObject.AddComponent<BoxCollider2D>().isTrigger = true;
        doorObject.AddComponent<Rigidbody2D>().isKinematic = true;
        var door = doorObject.AddComponent<Door>();
        door.openSprite = new Sprite { name = "Open" };
        door.closedSprite = new Sprite { name = "Closed" };
        door.openSound = doorObject.AddComponent<AudioSource>();
        door.closeSound = Child(doorObject, "Close").AddComponent<AudioSource>();
        doorObject.SetActive(true);
        Engine.Frame();

        // The hero entering swaps in the open sprite, and leaving swaps back to the closed one.
        doorObject.SendMessage("OnTriggerEnter2D", heroCollider);
        Assert.Same(door.openSprite, doorObject.GetComponent<SpriteRenderer>().sprite);
        doorObject.SendMessage("OnTriggerExit2D", heroCollider);
        Assert.Same(door.closedSprite, doorObject.GetComponent<SpriteRenderer>().sprite);

        // Break turns the door into a loose body. It becomes dynamic with a solid collider,
        // receives one force along +x and moves to the Destroyable layer.
        door.Break();
        var body = doorObject.GetComponent<Rigidbody2D>();
        Assert.False(body.isKinematic || doorObject.GetComponent<BoxCollider2D>().isTrigger);
        Assert.True(Assert.Single(body.Forces).x > 0);
        Assert.Equal("Destroyable", LayerMask.LayerToName(doorObject.layer));
    }

    [Fact]
    public void BridgesDeployBreakAndAreRestored()
    {
        PlayGameplay();
        // Both bridges hang from parent joints rotated 90 degrees; deploying or dropping a bridge
        // rotates its joint to 0.
        var joint = new GameObject("Joint");
        joint.transform.eulerAngles = new Vector3(0, 0, 90);
        var bridge = Child(joint, "Bridge");
        bridge.AddComponent<TrapDoor>();
        var behaviour = bridge.AddComponent<BridgeBehaviour>();
        var hook = Child(bridge, "Hook").AddComponent<HookSurface>();
        var dropJoint = new GameObject("DropJoint");
        dropJoint.transform.eulerAngles = new Vector3(0, 0, 90);
        var drop = Child(dropJoint, "Drop").AddComponent<HeadbuttDropBridge>();
        drop.gameObject.AddComponent<TrapDoor>();
        var dropCollider = drop.gameObject.AddComponent<BoxCollider2D>();
        var lift = new GameObject("Lift");
        lift.SetActive(false);
        lift.AddComponent<Platform>();
        var liftHook = lift.AddComponent<HookSurface>();
        // With disableWhileMoving set, the lift's hook goes inactive while the platform moves, as
        // the bridge's hook does while the bridge swings.
        liftHook.disableWhileMoving = true;
        lift.SetActive(true);
        Engine.Frame();

        behaviour.DeployBridge();
        lift.GetComponent<Platform>().Activate();
        Assert.False(hook.Active || liftHook.Active);
        // 1.6 s completes both motions, so the joint reaches 0 and both hooks are active again.
        // Picking up the shotgun then restores the bridge to 90 degrees.
        Engine.Run(1.6f);
        Assert.Equal(0, joint.transform.eulerAngles.z);
        Assert.True(hook.Active && liftHook.Active);
        Events.Trigger(new E_ShotgunPicked());
        Assert.Equal(90, joint.transform.eulerAngles.z);

        // A SuperLonkHeadbutts trigger touching the drop bridge's collider drops it, and its joint
        // reaches 0 within 0.6 s.
        new GameObject("Headbutts").AddComponent<SuperLonkHeadbutts>().SendMessage("OnTriggerEnter2D", dropCollider);
        Engine.Run(0.6f);
        Assert.Equal(0, dropJoint.transform.eulerAngles.z);

        var ground = new GameObject("Ground");
        var tilemap = ground.AddComponent<Tilemap>();
        var tiles = new GameObject("Tiles").AddComponent<TilemapManager>();
        tiles.solidGroundTilemap = tilemap;
        var stone = ScriptableObject.CreateInstance<Tile>();
        // Lays a row of seven tiles from x = -3 to 3. The breaker's 2 by 0 box centred on (0, 0.5)
        // is expected to clear cells -1, 0 and 1.
        for (int x = -3; x <= 3; x++) tilemap.SetTile(new Vector3Int(x, 0), stone);
        var breaker = new GameObject("Breaker").AddComponent<BridgeBreaker>();
        breaker.transform.position = new Vector3(0, 0.5f);
        breaker.size = new Vector2(2, 0);
        breaker.bridgeDebrisPrefab = new GameObject("Debris");
        breaker.bridgeDebrisPrefab.AddComponent<BridgeDebris>();
        // Activate_ runs twice. The test expects three cleared cells and four debris objects, all
        // gone after 5.1 s.
        breaker.Activate_();
        breaker.Activate_();

        Assert.Equal(new[] { -3, -2, 2, 3 }, System.Array.FindAll(new[] { -3, -2, -1, 0, 1, 2, 3 }, x => tilemap.HasTile(new Vector3Int(x, 0))));
        Assert.Equal(4, Object.FindObjectsOfType<BridgeDebris>().Length);
        Engine.Run(5.1f);
        Assert.Empty(Object.FindObjectsOfType<BridgeDebris>());
    }

    [Fact]
    public void BreakablesBreakAndBreakingEveryPotEndsTheRun()
    {
        PlayGameplay();
        int shakes = 0;
        // Counts camera shakes; exactly one is expected, from the block's EventServiceTriggerer.
        Events.Subscribe<E_CameraShake>(new GameObject("Camera"), () => shakes++);
        var block = new GameObject("Block");
        block.AddComponent<SpriteRenderer>();
        var breakable = block.AddComponent<BreakableBlock>();
        breakable.audioSource = block.AddComponent<AudioSource>();
        breakable.fragments = new[] { new BreakFragment(), new BreakFragment() };
        Set(block.AddComponent<EventServiceTriggerer>(), "eventToTrigger", new E_CameraShake());
        var grate = new GameObject("Grate");
        grate.AddComponent<Platform>();
        // Breaking the grate removes its Platform. Breaking the block spawns one PushableRigidbody
        // per fragment (two here) and destroys the block within 3.5 s in total.
        grate.AddComponent<BreakableGrate>().Break();
        breakable.Break();
        Engine.Run(0.3f);

        Assert.Equal(1, shakes);
        Assert.Equal(2, Object.FindObjectsOfType<PushableRigidbody>().Length);
        Assert.Null(grate.GetComponent<Platform>());
        Engine.Run(3.2f);
        Assert.True(block == null);

        // The pots are children of the PotManager, and DestroyAllPots is recorded only after both
        // of them are broken.
        var pots = new GameObject("Pots").AddComponent<PotManager>();
        var pot = Child(pots.gameObject, "Pot");
        pot.AddComponent<AudioSource>();
        var shard = Child(pot, "Shard").AddComponent<Rigidbody2D>();
        // The shard sits one unit to the right and is expected to end up detached and pushed along
        // +x.
        shard.transform.localPosition = Vector3.right;
        pot.AddComponent<PotBraker>();
        Child(pots.gameObject, "Pot2").AddComponent<AudioSource>().gameObject.AddComponent<PotBraker>();
        Engine.Frame();
        // The first pot takes two sword hits; with Pot2 still intact, no ending is recorded.
        pot.SendMessage("OnDamage", new Damage { item = ItemTypes.Sword });
        pot.SendMessage("OnDamage", new Damage { item = ItemTypes.Sword });
        Engine.Run(1);
        Assert.Null(shard.transform.parent);
        Assert.True(shard.Forces[0].x > 0);
        Assert.Empty(endings);

        // Pot2 is hit through OnDamage with no argument, and 0.6 s later the single ending is
        // recorded.
        pots.transform.GetChild(1).SendMessage("OnDamage");
        Engine.Run(0.6f);
        Assert.Equal(new[] { EndingTypes.DestroyAllPots }, endings);
    }
}
