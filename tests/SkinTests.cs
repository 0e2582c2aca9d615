/*
 * Tests the hero skin service: skins unlocked by endings and optional progress, the chosen skin
 * saved per slot, cheats, the characters panel, the wardrobe, seasonal sprite sets and skins from
 * mods. Workshop answers the mod service's queries from in-memory lists, and the test decides when
 * queries fail, when held pages are answered and when downloads finish. Mod tests boot with
 * modeable skins, register a Workshop and then call SkinHub.Restart, so the static skin hub and
 * the skin service are rebuilt to query it. Jail tests check that jails hold unsubscribed mod
 * skins and that cutting a jail subscribes its skin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Bridavia;
using Bridavia.Services.Bootstrapper;
using RSG;
using UnityEngine;
using Xunit;

/// <summary>
/// A restart is a new process, where the static skin hub starts afresh: after each boot the body of
/// its static constructor runs again over the services just registered (the runtime runs a type
/// initializer once only), and the skin service is built again over it.
/// </summary>
static class SkinHub
{
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
    public static void Restart()
    {
        var hub = typeof(HeroSkinsUtils);
        // Setting the static event to null first drops every handler that was added before.
        hub.GetField("onSpritesChange", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // The dynamic method belongs to the hub's module and has visibility checks turned off, so
        // it can call the hub's static constructor.
        var body = new DynamicMethod("Restart", typeof(void), Type.EmptyTypes, hub.Module, true);
        var il = body.GetILGenerator();
        // The constructor's native entry point is loaded as a 64-bit constant and converted to a
        // native integer, then called with no arguments and no return value.
        il.Emit(OpCodes.Ldc_I8, (long)hub.TypeInitializer.MethodHandle.GetFunctionPointer());
        il.Emit(OpCodes.Conv_I);
        il.EmitCalli(OpCodes.Calli, CallingConventions.Standard, typeof(void), Type.EmptyTypes, null);
        il.Emit(OpCodes.Ret);
        body.Invoke(null, null);
        var skins = Core.Get<IHeroSkinsService>();
        // The parameterless constructor is invoked again on the existing service object, so the
        // instance already registered in Core sets itself up again over the refreshed hub.
        skins.GetType().GetConstructor(Type.EmptyTypes).Invoke(skins, null);
    }
}

/// <summary>
/// The workshop a mod service reaches: mods published by others, each in a folder of its own and
/// kept as one item, listed two per page; a download finishes when the test delivers it. The next
/// `failures` queries fail; while `held` is set, pages and installed mods are answered when the test runs them.
/// </summary>
class Workshop : IModService
{
    /// <summary>
    /// Each published id gets its own folder under this root.
    /// </summary>
    readonly string folder;
    /// <summary>
    /// Kept in publish order. The paged database query walks this list two ids at a time.
    /// </summary>
    readonly List<ulong> published = new List<ulong>();
    /// <summary>
    /// Answered by QueryInstalledMods and changed by Subscribe and Unsubscribe.
    /// </summary>
    readonly List<ulong> installed = new List<ulong>();
    readonly List<CharacterModItem> downloads = new List<CharacterModItem>();
    /// <summary>
    /// Caches one item per id, so every query for an id returns the same object and its loaded
    /// textures.
    /// </summary>
    readonly Dictionary<ulong, CharacterModItem> items = new Dictionary<ulong, CharacterModItem>();
    public int failures;
    public List<Action> held;

    public Workshop(string folder) => this.folder = folder;

    public uint MaxItemsPerPage => 2;
    public ulong GetPlayerID => 1;
    public bool Available => true;

    /// <summary>Publishes a mod whose folder holds its sprite sheet.</summary>
    public void Publish(ulong id, bool installed = false)
    {
        Directory.CreateDirectory(Path.Combine(folder, id.ToString()));
        // A file named Character.png goes into the mod's folder, and the tests later expect the
        // loaded texture to carry the name Character.
        File.WriteAllBytes(Path.Combine(folder, id.ToString(), "Character.png"), new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
        published.Add(id);
        if (installed) this.installed.Add(id);
    }

    public void Deliver()
    {
        // Until this runs, a mod's sprites have no texture, as the mod test asserts before it
        // delivers.
        foreach (var item in downloads) item.RetrieveTextures();
        downloads.Clear();
    }

    /// <summary>
    /// The item is built on first request and then cached, and its content folder is the one that
    /// Publish wrote to.
    /// </summary>
    CharacterModItem Item(ulong id) => items.TryGetValue(id, out var item) ? item : items[id] = new CharacterModItem
    {
        fileId = id, ownerID = 7, title = "Mod " + id, owner = "Author", contentFolderPath = Path.Combine(folder, id.ToString())
    };

    /// <summary>
    /// Every call takes one off failures, so a value of 1 rejects exactly the next query. From zero
    /// downward every query resolves, and the value function runs only when the query succeeds.
    /// </summary>
    IPromise<T> Answer<T>(Func<T> value) => failures-- > 0
        ? PromiseUtils.CreateDummyPromiseRejected<T>(new Exception("Workshop unreachable")) : PromiseUtils.CreateDummyPromise(value());
    IPromise<List<CharacterModItem>> Answer(IEnumerable<ulong> ids) => Answer(() => ids.Select(Item).ToList());

    IPromise<List<CharacterModItem>> Held(Func<IPromise<List<CharacterModItem>>> query)
    {
        // When held is set, a pending promise is returned at once. The query runs only when the
        // test invokes the stored action, and it forwards its result or its rejection to that
        // promise.
        if (held == null) return query();
        var answer = new Promise<List<CharacterModItem>>();
        held.Add(() => query().Then(answer.Resolve, answer.Reject));
        return answer;
    }

    public IPromise<List<CharacterModItem>> QueryInstalledMods() => Held(() => Answer(installed));
    /// <summary>
    /// These two queries always answer an empty list.
    /// </summary>
    public IPromise<List<CharacterModItem>> QueryPublishedMods(uint page) => Answer(new ulong[0]);
    public IPromise<List<CharacterModItem>> QueryAllPublishedMods() => Answer(new ulong[0]);
    /// <summary>
    /// Pages start at 1, so with ids 101 to 104 page 2 skips two ids and answers 103 and 104.
    /// </summary>
    public IPromise<List<CharacterModItem>> QueryModsFromDatabase(uint page) => Held(() => Answer(published.Skip((int)(page - 1) * 2).Take(2)));
    public IPromise<CharacterModItem> QueryModsFromDatabase(ulong id) => Answer(() => Item(id));
    public IPromise<List<CharacterModItem>> QueryModsFromDatabase(ulong[] ids) => Answer(ids);
    /// <summary>
    /// Subscribing never fails here: the id is added to the installed list whatever failures holds.
    /// </summary>
    public IPromise Subscribe(ulong id) { installed.Add(id); return PromiseUtils.CreateDummyPromise(); }
    public IPromise Unsubscribe(ulong id) { installed.Remove(id); return PromiseUtils.CreateDummyPromise(); }
    /// <summary>
    /// A download is only queued here, and it finishes in Deliver.
    /// </summary>
    public void Download(CharacterModItem item) => downloads.Add(item);
}

public class SkinTests : TestGame
{
    IHeroSkinsService Skins => Core.Get<IHeroSkinsService>();
    IProgressionService Progression => Core.Get<IProgressionService>();
    IEnumerable<HeroSkinTypes> Available => Skins.AllAvailable.Select(s => (HeroSkinTypes)s.ID);
    /// <summary>
    /// Sprites are compared by reference against a skin's stand sprite.
    /// </summary>
    Sprite Stand(HeroSkinTypes skin) => Value(Skins.Find(skin)).Sprites["Lonk_Stand"];

    [Fact]
    public void EndingsAndTheChickenInTheBarnAddTheirSkinsOnce()
    {
        Assert.Equal(new[] { HeroSkinTypes.Normal }, Available);

        Progression.UnlockEnding(EndingTypes.PickupAnvil);
        // This ending is pointed at the Anvil skin that PickupAnvil also grants, so the list below
        // expects Anvil only once, with Egg added by the barn unlock.
        Progression.GetEndingData(EndingTypes.FallWithPrincessToAnvilPit).skinToChange = HeroSkinTypes.Anvil;
        Progression.UnlockEnding(EndingTypes.FallWithPrincessToAnvilPit);
        Core.Get<IOptionalProgressionService>().Unlock("CHICKEN_TO_THE_BARN");

        Assert.Equal(new[] { HeroSkinTypes.Normal, HeroSkinTypes.Egg, HeroSkinTypes.Anvil }, Available);
    }

    [Fact]
    public void TheChosenSkinSwapsTheHerosSpritesAndIsSavedPerSlotUnlessSuper()
    {
        var hero = new GameObject("Hero");
        var renderer = hero.AddComponent<SpriteRenderer>();
        renderer.sprite = Stand(HeroSkinTypes.Normal);
        hero.AddComponent<SkinComponent>().skinnedSpriteRenderers = new[] { renderer };

        // The renderer shows the new sprite only after a frame. The returned promise is already
        // resolved by then, so the Then callback runs at once.
        var set = Skins.Set(HeroSkinTypes.Anvil);
        Engine.Frame();
        Assert.Same(Stand(HeroSkinTypes.Anvil), renderer.sprite);
        bool settled = false;
        set.Then(() => settled = true);
        Assert.True(settled);

        // Super is worn on slot 0 but not saved, so switching to slot 1 and reloading gives
        // Normal.
        Skins.Set(HeroSkinTypes.Super);
        Core.Get<ISaveSlotService>().CurrentSlot = 1;
        Progression.Reload();
        Assert.Equal(HeroSkinTypes.Normal, (HeroSkinTypes)Skins.Current.ID);
        Skins.Set(HeroSkinTypes.Pirate);
        DatabaseUtils.PersistAllDatabases();

        // Pirate was saved for slot 1 and comes back after Boot. Slot 0 then reloads Anvil, its
        // last choice that was not Super.
        Boot();
        Assert.Equal(HeroSkinTypes.Pirate, (HeroSkinTypes)Skins.Current.ID);
        Core.Get<ISaveSlotService>().CurrentSlot = 0;
        Progression.Reload();
        Assert.Equal(HeroSkinTypes.Anvil, (HeroSkinTypes)Skins.Current.ID);
    }

    [Fact]
    public void SkinCheatsPutTheirSkinOnUnlessASuperSkinIsOn()
    {
        var cheats = new GameObject("Cheats").AddComponent<CheatActions>();
        cheats.UnlockKopuSkin();
        Assert.Equal(HeroSkinTypes.Kopu, (HeroSkinTypes)Skins.Current.ID);
        // While SuperDark is worn, the Pazos cheat leaves the current skin unchanged.
        Skins.Set(HeroSkinTypes.SuperDark);
        cheats.UnlockPazosSkin();
        Assert.Equal(HeroSkinTypes.SuperDark, (HeroSkinTypes)Skins.Current.ID);
    }

    [Fact]
    public void ModSkinsAreListedAndTheirSheetsLoadFromTheModFolder()
    {
        var workshop = new Workshop(Path.Combine(dataPath, "Workshop"));
        workshop.Publish(101, installed: true);
        workshop.Publish(102);
        Selectors.Boot(tags => tags.heroSkins = HeroSkinsType.Modeable);
        Core.Register<IModService>(workshop);
        SkinHub.Restart();

        // The installed mod 101 is listed last as subscribed, and its stand sprite has no texture
        // until Deliver.
        var mod = Skins.AllAvailable.Last();
        Assert.Equal((101ul, SkinSourceType.Subscribed, "Mod 101"), (mod.ID, mod.source, mod.Name));
        Assert.Null(mod.Sprites["Lonk_Stand"].texture);
        workshop.Deliver();
        Assert.Equal("Character", mod.Sprites["Lonk_Stand"].texture.name);

        // RandomNew finds 102, the only published mod that is not installed, and subscribing to it
        // returns it as subscribed.
        var found = Value(Skins.RandomNew);
        Assert.Equal((102ul, SkinSourceType.Unsubscribed), (found.ID, found.source));
        Assert.Equal(SkinSourceType.Subscribed, Value(Skins.Subscribe(102)).source);
        // With queries held, both refreshes are queued before any answer. Iterating by index also
        // runs any actions added while the held ones run, and the result lists 101 and 102 once
        // each after the base skin.
        workshop.held = new List<Action>();
        Skins.Refresh();
        Skins.Refresh();
        for (int i = 0; i < workshop.held.Count; i++) workshop.held[i]();
        workshop.Deliver();
        Assert.Equal(new ulong[] { 0, 101, 102 }, Skins.AllAvailable.Select(s => s.ID));
        Assert.NotNull(Skins.AllAvailable.Last().Sprites["Lonk_Damaged"].texture);
    }

    [Fact]
    public void WithoutModsNoNewSkinIsFound()
    {
        // With the Steam provider and no mods available, RandomNew rejects with this message.
        Selectors.Boot(tags => { tags.heroSkins = HeroSkinsType.Modeable; tags.mod = ModType.Steam; });
        Assert.IsType<SteamModProvider>(Core.Get<IModService>());
        Exception error = null;
        Skins.RandomNew.Catch(e => error = e);
        Assert.Equal("You have all skins Downloaded", error.Message);
    }

    [Fact]
    public void TheCharactersPanelCyclesTheAvailableSkins()
    {
        Progression.UnlockEnding(EndingTypes.PickupAnvil);
        Ui.AddEventSystem();
        var selector = Core.Get<SkinSelectorService>();
        Assert.True(selector.TryDisplay());
        var panel = UnityEngine.Object.FindObjectsOfType<CharactersPanelController>(true).Single();
        var worn = new List<HeroSkinTypes>();
        // Next from Normal gives Anvil, the second Next wraps back to Normal, and Previous returns
        // to Anvil.
        foreach (var arrow in new[] { "Next", "Next", "Previous" })
        {
            Ui.Click(panel.transform.Find(arrow));
            worn.Add((HeroSkinTypes)Skins.Current.ID);
        }

        Assert.Equal(new[] { HeroSkinTypes.Anvil, HeroSkinTypes.Normal, HeroSkinTypes.Anvil }, worn);
        Assert.Equal("ui/options/skin/lonk/anvil", panel.transform.Find("Name").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.True(selector.TryHide());
        Assert.False(panel.Active);
    }

    [Fact]
    public void TheSeasonOfTheDaySwapsTheBoundSpritesForItsSetUntilEventsAreTurnedOff()
    {
        var today = DateTime.UtcNow;
        // The month wraps so that December leads to January (12 % 12 + 1 = 1). Christmas covers
        // the whole current month, so today always falls in it, and Halloween falls in the
        // following month.
        int nextMonth = today.Month % 12 + 1;
        Resources.Load<EventsSeasons>("EventsSeasons").seasons = new List<EventSeason>
        {
            new EventSeason { set = "Halloween", initMonth = nextMonth, initDay = 1, endMonth = nextMonth, endDay = 28 },
            new EventSeason { set = "Christmas", initMonth = today.Month, initDay = 1, endMonth = today.Month, endDay = DateTime.DaysInMonth(today.Year, today.Month) },
        };
        var changes = new List<(string, bool)>();
        Events.Subscribe<E_SpriteModChanged>(new GameObject("Listener"), e => changes.Add((e.mod, e.isDefault)));
        var season = new GameEventService();

        var tree = new Sprite { name = "Tree" };
        var renderer = new GameObject("Tree").AddComponent<SpriteRenderer>();
        renderer.sprite = tree;
        var references = renderer.gameObject.AddComponent<SpriteRendererSkineableReferences>();
        ((List<SpriteRenderer>)typeof(SpriteRendererSkineableReferences).BaseType.GetField("components", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(references)).Add(renderer);
        Engine.Frame();

        Assert.Equal("Christmas", season.currentEvent);
        var christmasTree = Resources.LoadAll<Sprite>("Sprites/Mods/Christmas").Single();
        Assert.Same(christmasTree, renderer.sprite);
        Assert.True(season.enabled);
        // Turning events off restores the original sprite and announces an empty set marked as
        // default. Turning them back on reapplies Christmas, which gives the three changes checked
        // at the end.
        season.enabled = false;
        Assert.Same(tree, renderer.sprite);
        Assert.False(season.enabled);
        season.enabled = true;
        Assert.Same(christmasTree, renderer.sprite);
        Assert.Equal(new[] { ("Christmas", false), ("", true), ("Christmas", false) }, changes);
    }

    [Fact]
    public void TheSkinTestComponentsShowTheSkinSetAndSwitchTheSpriteSet()
    {
        Progression.UnlockEnding(EndingTypes.PickupAnvil);
        var tester = new GameObject("SkinServiceTest");
        var preview = tester.AddComponent<SpriteRenderer>();
        var skinTest = tester.AddComponent<SkinServiceTest>();
        // The private unlockableSkin field is set to Anvil before the first frame, and before the
        // SetUnlockableSkin message the preview shows Normal.
        typeof(SkinServiceTest).GetField("unlockableSkin", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(skinTest, HeroSkinTypes.Anvil);
        tester.AddComponent<SpriteModServiceTest>();
        Engine.Frame();
        Assert.Same(Stand(HeroSkinTypes.Normal), preview.sprite);

        tester.SendMessage("SetUnlockableSkin");
        Assert.Same(Stand(HeroSkinTypes.Anvil), preview.sprite);

        tester.SendMessage("TestRandomMod");
        Assert.Contains(Core.Get<SpriteModService>().CurrentSet, Core.Get<SpriteModService>().ModNames);

        tester.SendMessage("GetAllSkinsAvailable");
        // Every available skin is expected to get a scene object named after it whose renderer is
        // fully opaque.
        Assert.All(Skins.AllAvailable, s => Assert.Equal(1f, GameObject.Find(s.Name).GetComponent<SpriteRenderer>().color.a));
    }

    [Fact]
    public void DestroyingOneOfTwoObjectsBoundToASpriteLeavesTheOtherFollowingTheSet()
    {
        var tree = new Sprite { name = "Tree" };
        SpriteRenderer Bound()
        {
            var references = new GameObject("Tree").AddComponent<SpriteRendererSkineableReferences>();
            var renderer = references.gameObject.AddComponent<SpriteRenderer>();
            renderer.sprite = tree;
            ((List<SpriteRenderer>)typeof(SpriteRendererSkineableReferences).BaseType.GetField("components", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(references)).Add(renderer);
            return renderer;
        }
        // Both renderers are bound to the same tree sprite. After one is destroyed, deactivating
        // the set must still give the other one the tree back.
        var gone = Bound();
        var kept = Bound();
        Core.Get<SpriteModService>().CurrentSet = "Christmas";
        Engine.Frame();
        UnityEngine.Object.Destroy(gone.gameObject);
        Engine.Frame();

        Core.Get<SpriteModService>().DeactivateCurrent();
        Assert.Same(tree, kept.sprite);
    }

    /// <summary>
    /// Only 101 is installed. Callers still have to call SkinHub.Restart, some after setting
    /// failures or held so the rebuild sees them.
    /// </summary>
    Workshop ModWorkshop(params ulong[] published)
    {
        var workshop = new Workshop(Path.Combine(dataPath, "Workshop"));
        foreach (var id in published) workshop.Publish(id, installed: id == 101);
        Selectors.Boot(tags => tags.heroSkins = HeroSkinsType.Modeable);
        Core.Register<IModService>(workshop);
        return workshop;
    }

    [Fact]
    public void FailedModQueriesSettleTheirRequestsAndLaterOnesGoOn()
    {
        var workshop = ModWorkshop(101, 102, 103, 104);
        // This failure falls on the hub's rebuild, so the refresh that follows is what loads the
        // mods.
        workshop.failures = 1;
        SkinHub.Restart();
        Skins.Refresh();
        workshop.failures = 1;
        Exception error = null;
        Skins.RandomNew.Catch(e => error = e);
        Assert.StartsWith("Workshop unreachable", error.Message);
        // The call after the failed one succeeds and returns 102, the first published mod that is
        // not installed.
        Assert.Equal(102ul, Value(Skins.RandomNew).ID);

        workshop.failures = 1;
        error = null;
        // The skin service's subscribe is rejected by the failing query, but Workshop.Subscribe
        // still records 103, so the next refresh lists it.
        Skins.Subscribe(103).Catch(e => error = e);
        Assert.NotNull(error);
        Skins.Refresh();
        Assert.Equal(new ulong[] { 0, 101, 103 }, Skins.AllAvailable.Select(s => s.ID));

        // The Created collection is read from the hub's private static dictionary, and its
        // RandomID is expected to reject.
        var created = ((Dictionary<SkinSourceType, SkinCollection>)typeof(HeroSkinsUtils).GetField("availableCollections", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))[SkinSourceType.Created];
        created.RandomID.Catch(e => error = e);
        Assert.Equal("Random is not working", error.Message);
    }

    [Fact]
    public void NewSkinRequestsQueuedWhileTheLastPageLoadsAreAnswered()
    {
        var workshop = ModWorkshop(102);
        SkinHub.Restart();
        workshop.held = new List<Action>();
        SkinDataInfo found = null;
        Exception error = null;
        // Both requests wait on the same held page load. Once it runs, the first gets 102, the
        // only mod, and the second is rejected because nothing new is left.
        Skins.RandomNew.Then(s => found = s);
        Skins.RandomNew.Catch(e => error = e);
        for (int i = 0; i < workshop.held.Count; i++) workshop.held[i]();

        Assert.Equal(102ul, found.ID);
        Assert.Equal("You have all skins Downloaded", error.Message);
    }

    [Fact]
    public void ModSkinsWhoseSheetIsAlreadyLoadedGetItsSpritesAtOnce()
    {
        var workshop = ModWorkshop(101);
        SkinHub.Restart();
        // Once the sheet has been delivered, the refreshed item and, after unsubscribing, the one
        // RandomNew returns both carry the texture at once, because Workshop hands back the same
        // cached item.
        workshop.Deliver();
        Skins.Refresh();
        Assert.Equal("Character", Skins.AllAvailable.Last().Sprites["Lonk_Stand"].texture.name);

        Skins.Unsubscribe(101);
        Skins.Refresh();
        Assert.Equal("Character", Value(Skins.RandomNew).Sprites["Lonk_Stand"].texture.name);
    }
}

public class WardrobeTests : GameplayTest
{
    [Fact]
    public void TheWardrobeCyclesTheAvailableSkinsBothWays()
    {
        var skins = Core.Get<IHeroSkinsService>();
        // These two endings make Minion and Anvil available next to Normal.
        Core.Get<IProgressionService>().UnlockEnding(EndingTypes.PickupAnvil);
        Core.Get<IProgressionService>().UnlockEnding(EndingTypes.HugMinion);
        PlayGameplay();
        var action = TouchControls();
        var axis = ((UIInput)hero.manualInput).horizontalAxis;
        var wardrobe = new GameObject("Wardrobe");
        // The wardrobe stays inactive until both arrows are assigned, so it starts with them set.
        wardrobe.SetActive(false);
        wardrobe.AddComponent<BoxCollider2D>();
        wardrobe.AddComponent<SpriteRenderer>();
        var pilotable = wardrobe.AddComponent<SkinWardrobe>();
        pilotable.leftArrow = Child(wardrobe, "Left").transform;
        pilotable.rightArrow = Child(wardrobe, "Right").transform;
        wardrobe.SetActive(true);
        Engine.Frame();

        // Entering the trigger and pressing action, then letting 0.2 seconds pass, hands the
        // horizontal axis to the wardrobe.
        wardrobe.SendMessage("OnTriggerEnter2D", heroCollider);
        Press(action);
        Engine.Run(0.2f);
        var worn = new List<HeroSkinTypes>();
        // Three presses forward step Minion, Anvil and then Normal, wrapping round, and one press
        // back returns to Anvil.
        foreach (var arrow in new[] { axis.positive, axis.positive, axis.positive, axis.negative })
        {
            arrow.OnPointerDown(null);
            Engine.Frame();
            arrow.OnPointerUp(null);
            Engine.Frame();
            worn.Add((HeroSkinTypes)skins.Current.ID);
        }

        Assert.Equal(new[] { HeroSkinTypes.Minion, HeroSkinTypes.Anvil, HeroSkinTypes.Normal, HeroSkinTypes.Anvil }, worn);
    }
}

public class JailTests : GameplayTest
{
    /// <summary>A spawner of three hanging jails, each freeing a rescued hero made from a template.</summary>
    JailSpawner Spawner()
    {
        var rescued = new GameObject("Rescued");
        // The template stays inactive, and the jails free heroes made from it. The template itself
        // has no skin, which is how the test later tells the freed hero apart.
        rescued.SetActive(false);
        rescued.AddComponent<SpriteRenderer>();
        rescued.AddComponent<BoxCollider2D>();
        var npc = rescued.AddComponent<RescuedNPC>();
        npc.chat = rescued.AddComponent<DisplayChat>();
        npc.loadingParticles = rescued.AddComponent<ParticleSystem>();
        var spawner = new GameObject("Jails");
        // The spawner and its jails stay inactive until everything is wired, and then one frame
        // lets them start.
        spawner.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            var jail = Child(spawner, "Jail" + i);
            jail.SetActive(false);
            var heroJail = jail.AddComponent<HeroJail>();
            heroJail.jailSpriteRenderer = jail.AddComponent<SpriteRenderer>();
            heroJail.capturedHero = Child(jail, "Captured").transform;
            heroJail.rescuedHeroNPC = rescued;
        }
        var result = spawner.AddComponent<JailSpawner>();
        spawner.SetActive(true);
        Engine.Frame();
        return result;
    }

    [Fact]
    public void JailsHoldNewSkinsAndCuttingOneRescuesItsHeroAndSubscribesTheSkin()
    {
        var workshop = new Workshop(Path.Combine(dataPath, "Workshop"));
        // Five mods are published and none is installed, so every one of them can fill a jail.
        for (ulong id = 101; id <= 105; id++) workshop.Publish(id);
        Selectors.Boot(tags => tags.heroSkins = HeroSkinsType.Modeable);
        Core.Register<IModService>(workshop);
        SkinHub.Restart();
        PlayGameplay();
        var spawner = Spawner();
        var jails = Core.Get<ISkinJailService>();
        var slots = jails.Available;

        // Three distinct skins fill the jails, each reported as spawned and each one of the
        // published ids.
        Assert.Equal(3, slots.Distinct().Count());
        Assert.All(slots, id => Assert.True(jails.IsSpawned(id)));
        Assert.All(slots, id => Assert.InRange(spawner.GetJail(id).skin.ID, 101ul, 105ul));

        var cut = spawner.GetJail(slots[1]);
        // Cutting the middle jail frees a hero wearing that skin, now subscribed, and its sprite
        // gets a texture after Deliver. The jails still hold three distinct skins afterwards.
        cut.OnCut();
        Engine.Frame();
        workshop.Deliver();
        var hero = UnityEngine.Object.FindObjectsOfType<RescuedNPC>().Single(n => n.skin != null);
        Assert.Equal(cut.skin.ID, hero.skin.ID);
        Assert.Equal(SkinSourceType.Subscribed, hero.skin.source);
        Assert.Same(hero.skin.Sprites["Lonk_Stand"], hero.GetComponent<SpriteRenderer>().sprite);
        Assert.NotNull(hero.GetComponent<SpriteRenderer>().sprite.texture);
        Assert.Equal(3, jails.Available.Distinct().Count());

        DatabaseUtils.PersistAllDatabases();
        var kept = jails.Available;
        // The jail skins were persisted, so after booting again the service is expected to list
        // the same ids.
        Selectors.Boot(tags => tags.heroSkins = HeroSkinsType.Modeable);
        Assert.Equal(kept, Core.Get<ISkinJailService>().Available);
    }
}
