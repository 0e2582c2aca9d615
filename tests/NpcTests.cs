/*
 * Plays the world scene and drives NPCs, fairies, minions, arena rules, cats and bosses, mostly
 * through OnDamage, hug and activation messages. The tests check state, raised events, milestones
 * and launched endings. Npc builds a sorted, collidable NPC two units right of the origin.
 * Narrations collects every E_Narrate text, so tests compare the terms they expect. Endings show
 * up in the endings list only after the delays the tests wait out, so each ending assert follows
 * the matching Engine.Run.
 */
using System.Collections.Generic;
using System.Linq;
using Bridavia;
using PlatformerPro;
using UnityEngine;
using Xunit;

public class NpcTests : WorldSceneTest
{
    /// <summary>
    /// The sorting order of 10 is what the stab test compares the sword's order against.
    /// </summary>
    T Npc<T>(string name, float x = 2) where T : NPC
    {
        var npcObject = new GameObject(name) { transform = { position = new Vector3(x, 0) } };
        npcObject.AddComponent<SpriteRenderer>().sortingOrder = 10;
        npcObject.AddComponent<BoxCollider2D>();
        return npcObject.AddComponent<T>();
    }

    List<string> Narrations()
    {
        var heard = new List<string>();
        // Each call makes its own list and subscription, so a test reads only what was narrated
        // after it called.
        Events.Subscribe<E_Narrate>(new GameObject("Narrator"), e => heard.Add(e.text));
        return heard;
    }

    [Fact]
    public void AStabbedNpcKeepsTheSwordAndItsEndingLaunchesAfterTheSlowMotion()
    {
        PlayWorld();
        var sword = Carry<CharacterItem_Sword>(ItemTypes.Sword);
        var rescued = Npc<RescuedNPC>("Rescued");
        rescued.stabEndingType = EndingTypes.StabPrincess;
        Engine.Frame();

        // A sword hit on the rescued NPC leaves the sword parented to it and drawn at order 5,
        // below the NPC's 10. The NPC's collider is off, the hero's input is blocked and time runs
        // at 0.1 for the slow motion.
        rescued.SendMessage("OnDamage", new Damage { item = ItemTypes.Sword, itemObject = sword });
        Assert.Same(rescued.transform, sword.transform.parent);
        Assert.Equal(5, sword.ActiveGameObject.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.False(rescued.GetComponent<Collider2D>().enabled);
        Assert.Equal(HeroInputState.Blocked, hero.InputState);
        Assert.Equal(0.1f, Time.timeScale);
        // Time is back to 1 by 5.1s, and the stab ending launches only 0.6s after that.
        Engine.Run(5.1f);
        Assert.Equal(1f, Time.timeScale);
        Engine.Run(0.6f);
        Assert.Equal(new[] { EndingTypes.StabPrincess }, endings);
    }

    [Fact]
    public void KillingAnNpcUnlocksItsMilestoneOnceAndTheSuperFormLeavesGore()
    {
        PlayWorld();
        var heard = Narrations();
        var juan = Npc<NPC>("Juan");
        juan.onKillMilestone = MilestoneTypes.KillJuan;
        juan.lutDisplayName = "Juan";
        var again = Npc<NPC>("JuanAgain");
        again.onKillMilestone = MilestoneTypes.KillJuan;
        // Two NPCs share the KillJuan milestone and die by different weapons. After 2.1s the
        // milestone is unlocked and the palette narration is heard once, not once per kill.
        juan.SendMessage("OnDamage", new Damage { item = ItemTypes.Sword });
        again.SendMessage("OnDamage", new Damage { item = ItemTypes.Shotgun });
        Engine.Run(2.1f);

        Assert.True(Core.Get<IProgressionService>().IsMilestoneUnlocked(MilestoneTypes.KillJuan));
        Assert.Equal(new[] { "narrations/paletteunlocked" }, heard);
        // The killed NPC lies at 90 degrees about z, checked to one decimal. No ending type was
        // set, so none launches.
        Assert.Equal(90, juan.transform.eulerAngles.z, 1);
        Assert.Empty(endings);

        var gore = new GameObject("Gore");
        // Both gore entries are the same object, so whichever is picked yields Gore(Clone). A
        // single clone shows one spawn per kill.
        Set(hero, "goreParticles", new[] { gore, gore });
        hero.TransformIntoSuperLonk();
        var guard = Npc<NPC>("Guard");
        int goreKills = 0;
        guard.onGoreKill.AddListener(() => goreKills++);
        guard.SendMessage("OnDamage", new Damage { item = ItemTypes.SuperSword });
        Engine.Frame();
        // Unity's overloaded == reports a destroyed object as null, so this checks the guard was
        // destroyed within one frame, with its gore listener run once.
        Assert.True(guard == null);
        Assert.Equal(1, goreKills);
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Gore(Clone)");
    }

    [Fact]
    public void HuggingLaunchesTheHugEndingOrNarratesTheCredits()
    {
        PlayWorld();
        var heard = Narrations();
        var elder = Npc<NPC>("Elder");
        elder.creditsText = new I2.Loc.LocalizedString("credits/elder");
        // The elder narrates its credits term and the minion's hug adds nothing. Neither has an
        // ending type, so the list stays empty.
        elder.Hug();
        new GameObject("Minion").AddComponent<HuggableMinion>().Hug();
        Engine.Frame();
        Assert.Equal(new[] { "credits/elder" }, heard);
        Assert.Empty(endings);

        var dragon = Npc<NPC>("Dragon");
        dragon.hugEndingType = EndingTypes.HugDragon;
        // An NPC with a hug ending type launches that ending one frame after the hug.
        dragon.Hug();
        Engine.Frame();
        Assert.Equal(new[] { EndingTypes.HugDragon }, endings);
    }

    [Fact]
    public void FairiesFlyTheirLoopAndKillingEnoughOfThemIsAMassacre()
    {
        PlayWorld();
        // With fairyMassacreThreeshold at 2, the two fairies below are enough for a massacre.
        GameplayDirector.instance.fairyMassacreThreeshold = 2;
        var corpse = new GameObject("FairyCorpse");
        // The corpse prefab carries a child Wing with a Rigidbody2D, and each dead fairy leaves
        // one clone of the prefab.
        Child(corpse, "Wing").AddComponent<Rigidbody2D>();
        var fairies = new[] { 0, 1 }.Select(i =>
        {
            var fairy = new GameObject("Fairy").AddComponent<Fairy>();
            fairy.gameObject.AddComponent<SpriteRenderer>();
            fairy.corpsePrefab = corpse;
            return fairy;
        }).ToArray();
        Engine.Frame();
        var start = fairies[0].transform.position;
        Engine.Run(0.5f);
        // Half a second of flight must move the first fairy away from its start.
        Assert.NotEqual(start, fairies[0].transform.position);

        // The first fairy is damaged and then ends its hug. After 1s the count is 1, under the
        // threshold, so no ending launches.
        fairies[0].SendMessage("OnDamage", new Damage());
        fairies[0].SendMessage("OnHugEnd");
        Engine.Run(1);
        Assert.Equal(1, GameplayDirector.instance.currentFairyMassacreCount);
        Assert.Empty(endings);
        // The second fairy only ends its hug, yet the count reaches 2, the massacre ending
        // launches within 0.6s and two corpses are left.
        fairies[1].SendMessage("OnHugEnd");
        Engine.Run(0.6f);
        Assert.Equal(new[] { EndingTypes.KillAllFairies }, endings);
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "FairyCorpse(Clone)"));
    }

    [Fact]
    public void MinionsLeaveCorpsesCountTowardTheArenaMassacreAndWakeOnlyWhenSeen()
    {
        PlayWorld();
        var arena = Core.Get<GameplayArenaZoneService>();
        int killed = 0, collapses = 0;
        Events.Subscribe<E_MinionKilled>(new GameObject("Arena"), () => killed++);
        Events.Subscribe<E_CollapseArenaBridge>(new GameObject("Bridge"), () => collapses++);
        var corpse = new GameObject("Corpse", typeof(Rigidbody2D));
        var weapon = new GameObject("Spear", typeof(Rigidbody2D));
        var minion = new GameObject("Minion") { transform = { position = new Vector3(1, 0) } }.AddComponent<CorpseSpawner>();
        minion.corpsePrefab = corpse;
        minion.weaponPrefab = weapon;
        minion.canTriggerMassacreEnding = true;
        var armored = new GameObject("Armored").AddComponent<CorpseSpawner>();
        var enemy = armored.gameObject.AddComponent<Enemy>();
        // 118 kills are reported up front. After the minion's kill below, the massacre ending must
        // be enabled, and one more report launches it within 0.6s.
        for (int i = 0; i < 118; i++) arena.NotifyEnemyKilled();

        // The armored spawner also carries an Enemy, and one hit only records damage on it. The
        // minion is destroyed after its two hits within the frame.
        armored.SendMessage("OnDamage", new Damage { amount = 1, source = hero.transform, item = ItemTypes.Sword });
        minion.SendMessage("OnDamage", new Damage { amount = 1, source = hero.transform, item = ItemTypes.Sword });
        minion.SendMessage("OnDamage", new Damage { amount = 1, source = hero.transform, item = ItemTypes.Sword });
        Engine.Frame();
        Assert.Equal(1, enemy.DamageTaken);
        Assert.True(minion == null);
        // Spawned bodies end in (Clone). With the hero as the damage source, the corpse is pushed
        // toward +x and the spear toward -x, and exactly one E_MinionKilled is raised.
        var thrown = Object.FindObjectsOfType<Rigidbody2D>().Where(b => b.name.EndsWith("(Clone)")).ToArray();
        Assert.True(thrown.Single(b => b.name == "Corpse(Clone)").Forces[0].x > 0);
        Assert.True(thrown.Single(b => b.name == "Spear(Clone)").Forces[0].x < 0);
        Assert.Equal(1, killed);
        Assert.True(arena.EnableMassacreEnding);
        arena.NotifyEnemyKilled();
        Engine.Run(0.6f);
        Assert.Equal(new[] { EndingTypes.HundredMinionsMassacre }, endings);

        // After the massacre ending is disabled, the next kill report must raise exactly one
        // E_CollapseArenaBridge.
        new GameObject("Disable").AddComponent<DisableEnding>().endingType = EndingTypes.HundredMinionsMassacre;
        Object.FindObjectOfType<DisableEnding>().SendMessage("Activate_");
        arena.NotifyEnemyKilled();
        Assert.Equal(1, collapses);

        var dark = new GameObject("DarkAdventure");
        // Built inactive, so the manager wakes with the minion child already present. The minion's
        // Enemy starts disabled, turns on when its notificator reports it visible and turns off
        // again when it becomes invisible.
        dark.SetActive(false);
        var notifier = Child(dark, "Minion").AddComponent<CameraRenderedNotificator>();
        var darkMinion = notifier.gameObject.AddComponent<Enemy>();
        dark.AddComponent<DarkAdventureMinionManager>();
        dark.SetActive(true);
        Assert.False(darkMinion.enabled);
        notifier.SendMessage("OnBecameVisible");
        Assert.True(darkMinion.enabled);
        notifier.SendMessage("OnBecameInvisible");
        Assert.False(darkMinion.enabled);

        // In super form, a hit of 1 with no item destroys a plain spawner within one frame.
        hero.isSuperLonk = true;
        var bloodless = new GameObject("Bloodless").AddComponent<CorpseSpawner>();
        bloodless.SendMessage("OnDamage", new Damage { amount = 1, source = hero.transform });
        Engine.Frame();
        Assert.True(bloodless == null);
    }

    [Fact]
    public void TheArenaSpawnRulesFollowTheAliveCountAndTheFrameRate()
    {
        PlayGameplay();
        var arena = Core.Get<GameplayArenaZoneService>();
        var data = ResourcesUtils.Load<ArenaZoneSpawningBehaviourData>();
        // Spawning starts out allowed.
        Assert.True(arena.CanSpawnEnemy);

        // With the cap rule, maxEnemiesAlive spawns block spawning, and one kill allows it again.
        Core.Register<IGameplayArenaSpawnBehaviour>(new MaxEnemiesGameplayArenaSpawn(data));
        for (int i = 0; i < data.maxEnemiesAlive; i++) arena.NotifyEnemySpawned();
        Assert.False(arena.CanSpawnEnemy);
        arena.NotifyEnemyKilled();
        Assert.True(arena.CanSpawnEnemy);

        // With the frame-rate rule, a second of normal frames still allows spawning. Sixty frames
        // of 0.05s each, which is 20 frames per second for 3 seconds, block it.
        Core.Register<IGameplayArenaSpawnBehaviour>(new FPSControlledArenaSpawn(data));
        Engine.Run(1);
        Assert.True(arena.CanSpawnEnemy);
        for (int i = 0; i < 60; i++) Engine.Frame(0.05f);
        Assert.False(arena.CanSpawnEnemy);
    }

    [Fact]
    public void KillingTheFourthCatMakesTheHeroSad()
    {
        PlayWorld();
        var heard = Narrations();
        // There are five cats but only four are killed. The first three kills stay silent, and the
        // fourth alone narrates killallcats and unlocks the milestone.
        var cats = Enumerable.Range(0, 5).Select(i => Npc<NPC>("Cat")).ToArray();
        foreach (var cat in cats) cat.gameObject.AddComponent<CatKillDetector>();
        Engine.Frame();
        foreach (var cat in cats.Take(3)) cat.SendMessage("OnDamage", new Damage { item = ItemTypes.Sword });
        Assert.Empty(heard);
        cats[3].SendMessage("OnDamage", new Damage { item = ItemTypes.Sword });

        Assert.Equal(new[] { "narrations/killallcats" }, heard);
        Assert.True(Core.Get<IProgressionService>().IsMilestoneUnlocked(MilestoneTypes.KillAllCats));
    }

    [Fact]
    public void TheFakePrincessShowsUpForTheShotgunChompsTheHeroAndCanBeHugged()
    {
        PlayWorld();
        var mimic = new GameObject("FakePrincess");
        // Built inactive, woken for one frame so it starts, then hidden so that picking up the
        // shotgun can show it.
        mimic.SetActive(false);
        mimic.AddComponent<Animator>();
        mimic.AddComponent<EndLauncher>().ending = EndingTypes.EatenByFakePrincess;
        var princess = mimic.AddComponent<FakePrincess>();
        princess.triggers = Child(mimic, "Triggers");
        Set(princess, "shakePreset", ScriptableObject.CreateInstance<Com.LuisPedroFonseca.ProCamera2D.ShakePreset>());
        foreach (var field in new[] { "screamSource", "noScreamSource" }) Set(princess, field, Child(mimic, field).AddComponent<AudioSource>());
        // One particle system serves as both the explosion and the strike particles.
        princess.explosionParticles = princess.strikeParticles = mimic.AddComponent<ParticleSystem>();
        princess.killedSound = mimic.AddComponent<AudioSource>();
        princess.blood = Child(mimic, "Blood");
        princess.grate = new GameObject("Grate").AddComponent<BreakableBlock>();
        princess.grate.gameObject.AddComponent<SpriteRenderer>();
        mimic.SetActive(true);
        Engine.Frame();
        mimic.SetActive(false);

        Carry<CharacterItem_Shotgun>(ItemTypes.Shotgun);
        // Picking up the shotgun must show the mimic and its triggers.
        Events.Trigger(new E_ItemPicked { item = ItemTypes.Shotgun });
        Assert.True(mimic.activeSelf && princess.triggers.activeSelf);
        // Hugging through to the end must unlock HUG_MIMIC within 0.3s, shrink the grate to zero
        // and hide the mimic.
        princess.Hug();
        princess.OnHugEnd();
        Engine.Run(0.3f);
        Assert.True(Core.Get<IOptionalProgressionService>().IsUnlocked("HUG_MIMIC"));
        Assert.Equal(Vector3.zero, princess.grate.transform.localScale);
        Assert.False(mimic.activeSelf);

        mimic.SetActive(true);
        // Once shown again, a chomp must hide the hero, play noScreamSource once and launch its
        // EndLauncher ending.
        princess.Chomp();
        Engine.Frame();
        Assert.False(hero.gameObject.activeSelf);
        Assert.Equal(1, Get<AudioSource>(princess, "noScreamSource").PlayCount);
        Assert.Equal(new[] { EndingTypes.EatenByFakePrincess }, endings);
    }

    [Fact]
    public void TheDarkLordStepsShakeTheCameraAndHisElevatorRides()
    {
        PlayWorld();
        int shakes = 0;
        Events.Subscribe<E_CameraShake>(new GameObject("Shakes"), () => shakes++);
        var lord = new GameObject("DarkLord");
        var steps = Child(lord, "Steps");
        steps.AddComponent<AudioSource>();
        // The stepper sits on a child, yet stepping moves the DarkLord parent: one step puts it at
        // x 0.125.
        var stepper = steps.AddComponent<DarkLordSteps>();
        stepper.darkLordStepSound = new AudioClip();
        stepper.darkLordStepPreset = ScriptableObject.CreateInstance<Com.LuisPedroFonseca.ProCamera2D.ShakePreset>();
        steps.AddComponent<DarkLordElevatorButton>();
        Set(steps.GetComponent<DarkLordElevatorButton>(), "time", 1f);
        var elevator = new GameObject("Elevator");
        var platform = elevator.AddComponent<UpAndDownPlatform>();
        platform.speed = 2;
        platform.topOffset = 4;
        elevator.AddComponent<DarkElevator>();
        Engine.Frame();

        stepper.StepOnePixelRight();
        // One shake must raise one E_CameraShake and play the step sound once.
        stepper.StepShake();
        // With a time of 1, input turns off at once and is back on by 1.1s.
        steps.GetComponent<DarkLordElevatorButton>().DeactivateInputAtTime();
        elevator.SendMessage("Activate_");
        elevator.SendMessage("Activate_");
        // The elevator must be at its top offset of 4 at once. It is near 2.8 after 1.1s and back
        // at 0 after 2 more seconds, each checked to one decimal.
        elevator.SendMessage("ActivateElevator_");
        Assert.Equal(0.125f, lord.transform.position.x);
        Assert.Equal(1, shakes);
        Assert.Equal(1, steps.GetComponent<AudioSource>().PlayCount);
        Assert.False(hero.character.InputEnabled);
        Assert.Equal(4, elevator.transform.position.y);
        Engine.Run(1.1f);
        Assert.True(hero.character.InputEnabled);
        Assert.Equal(2.8f, elevator.transform.position.y, 1);
        Engine.Run(2);
        Assert.Equal(0, elevator.transform.position.y, 1);
    }

    [Fact]
    public void TheDarkestMinionRestsAttacksInTurnAndDiesAfterItsHits()
    {
        PlayWorld();
        // The hero stands at x -4, where the dash must carry the boss.
        hero.transform.position = new Vector3(-4, 0);
        var boss = new GameObject("DarkestMinion");
        boss.SetActive(false);
        boss.AddComponent<Animator>();
        var minion = boss.AddComponent<DarkestMinion>();
        minion.health = 2;
        var hitBox = Child(boss, "HitBox").AddComponent<DarkestMinionHitBox>();
        Set(minion, "states", new List<IDarkestMinionState>
        {
            new DarkestMinionState { state = DarkestMinionStates.InitialAnimation, time = 2, animationTrigger = "Intro" },
            new DarkestMinionState { state = DarkestMinionStates.Relax, time = 1 },
            new DarkestMinionState { state = DarkestMinionStates.Damaged, time = 0.5f },
            new DarkestMinionDashState { time = 1 },
            new DarkestMinionEarthQuakeState { time = 1, shakePreset = ScriptableObject.CreateInstance<Com.LuisPedroFonseca.ProCamera2D.ShakePreset>() },
            new DarkestMinionDiedState(),
        });
        boss.SetActive(true);
        var order = new List<DarkestMinionStates>();
        boss.AddComponent<StateRecorder>().record = () => order.Add(minion.CurrentState);

        bool introDone = false;
        // The intro lasts its state time of 2: not done at 1.9s, done by 2.1s, with the Intro
        // trigger set.
        DarkestMinion.instance.InitialBossAnimation().Done(() => introDone = true);
        Engine.Run(1.9f);
        Assert.False(introDone);
        Engine.Run(0.2f);
        Assert.True(introDone);
        Assert.Contains("Intro", boss.GetComponent<Animator>().Triggers);
        // A hit during the intro is ignored, and a second later the state is still
        // InitialAnimation.
        minion.SendMessage("OnDamage", new Damage());
        Engine.Run(1);
        Assert.Equal(DarkestMinionStates.InitialAnimation, minion.CurrentState);

        DarkestMinion.instance.SetToAttackMode();
        // In attack mode, 2.05s later the dash has brought the boss to the hero's x of -4, checked
        // to one decimal.
        Engine.Run(2.05f);
        Assert.Equal(-4, boss.transform.position.x, 1);
        Engine.Run(1.5f);
        // Two quick hits and a third after 0.6s land against a health of 2, and the hit box must
        // end inactive.
        minion.SendMessage("OnDamage", new Damage());
        minion.SendMessage("OnDamage", new Damage());
        Engine.Run(0.6f);
        minion.SendMessage("OnDamage", new Damage());
        Engine.Frame();
        // Relax and Dash, then Relax and EarthQuake, then a single Damaged, Relax and Died from
        // the hits. InitialAnimation is absent because the recorder never logs the first state it
        // sees.
        Assert.Equal(new[] { DarkestMinionStates.Relax, DarkestMinionStates.Dash, DarkestMinionStates.Relax, DarkestMinionStates.EarthQuake,
            DarkestMinionStates.Damaged, DarkestMinionStates.Relax, DarkestMinionStates.Died }, order);
        Assert.False(hitBox.gameObject.activeSelf);
    }

    /// <summary>Notes each state the minion goes through.</summary>
    class StateRecorder : MonoBehaviour
    {
        public System.Action record;
        /// <summary>
        /// Null until the first LateUpdate stores a state without recording it, so only changes are
        /// logged.
        /// </summary>
        DarkestMinionStates? last;

        void LateUpdate()
        {
            // Reads the static instance, not the object the recorder sits on.
            var state = DarkestMinion.instance.CurrentState;
            if (last != null && state != last) record();
            last = state;
        }
    }
}
