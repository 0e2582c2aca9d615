/*
 * Covers the hero's items during gameplay: picking them up, using them, their timers, damage to
 * tiles and boulders, the bomb ending, the compass, the chicken, the pizza, Mr Hugs, withdrawal
 * and the bag. Items are attached with Carry. Collisions are simulated by sending OnTriggerEnter2D
 * with a collider. The engine clock is advanced with Engine.Run so that timed effects can be
 * checked at chosen moments. Results are read back from tilemaps, the removed-tile and
 * removed-boulder lists, events, the endings list and the state of each item.
 */
using System.Collections.Generic;
using System.Linq;
using Bridavia;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

public class ItemTests : GameplayTest
{
    /// <summary>
    /// A test huggable that counts Hug calls. It always allows hugging and never passes obstacles.
    /// </summary>
    class Huggable : MonoBehaviour, IHuggable
    {
        public int hugs;
        public GameObject hugTarget => gameObject;
        public void Hug() => hugs++;
        public bool IsHugEnabled => true;
        public bool CanPassObstacles => false;
    }

    [Fact]
    public void PickedItemsAreCarriedAndAnnounceThemselves()
    {
        PlayGameplay();
        var heard = new List<string>();
        var listener = new GameObject("listener");
        // Each subscription appends a tag, so the order of heard records the order in which the
        // events fired.
        Events.Subscribe<E_CompassPicked>(listener, e => heard.Add("compass " + e.picked));
        Events.Subscribe<E_MapPicked>(listener, e => heard.Add("map " + e.picked));
        Events.Subscribe<E_ShotgunPicked>(listener, () => heard.Add("shotgun"));
        Events.Subscribe<E_ItemPicked>(listener, e => heard.Add("shown " + e.item));

        Carry<CharacterItem_Compass>(ItemTypes.Compass);
        Carry<CharacterItem_Map>(ItemTypes.Map);
        Carry<CharacterItem_Shotgun>(ItemTypes.Shotgun);
        var hint = new GameObject("Hint").AddComponent<HintPaper>();
        // The three items are carried first, yet the recorded order puts the hint's E_ItemPicked
        // ahead of their pick events, all heard by the frame below.
        hint.SendMessage("OnTriggerEnter2D", heroCollider);
        hero.Interactable.Interact();
        Engine.Frame();

        Assert.Equal(new[] { ItemTypes.Compass, ItemTypes.Map, ItemTypes.Shotgun }, hero.currentItems.Select(i => i.ItemType));
        Assert.All(hero.currentItems, i => Assert.Same(hero.ItemsContainer, i.transform.parent));
        Assert.Equal(new[] { "shown Hint", "compass True", "map True", "shotgun" }, heard);
        Assert.False(hint.gameObject.activeSelf);
        // Reading the hint removes hint 0 from the available ones and deactivates the paper.
        Assert.DoesNotContain(0, Core.Get<IProgressionService>().GetAvailableHints(10));
        // Input is disabled right after reading and enabled again within one second.
        Assert.Equal(HeroInputState.Disabled, hero.InputState);
        Engine.Run(1);
        Assert.Equal(HeroInputState.Enabled, hero.InputState);
    }

    [Fact]
    public void SwordAndShotgunDamageWhatTheyTouch()
    {
        PlayGameplay();
        var leaves = Leaves(new Vector3Int(0, 0), new Vector3Int(3, 0));
        var sword = Carry<CharacterItem_Sword>(ItemTypes.Sword);
        var shotgun = Carry<CharacterItem_Shotgun>(ItemTypes.Shotgun);

        hero.UseItem(ItemTypes.Sword);
        Assert.True(sword.ActiveGameObject.activeSelf);
        sword.SendMessage("OnTriggerEnter2D", leaves.GetComponent<Collider2D>());
        // The hero is moved to x 3 before the shotgun hit, and the tile at (3,0) is then cleared
        // along with the one the sword hit at (0,0).
        hero.transform.position = new Vector3(3, 0);
        shotgun.SendMessage("OnTriggerEnter2D", leaves.GetComponent<Collider2D>());

        Assert.Null(leaves.GetTile(new Vector3Int(0, 0)));
        Assert.Null(leaves.GetTile(new Vector3Int(3, 0)));
        // The sword's active object is switched off within 0.3 s of use.
        Engine.Run(0.3f);
        Assert.False(sword.ActiveGameObject.activeSelf);
    }

    [Fact]
    public void ABombDropsEveryFiveSecondsAndExplodes()
    {
        PlayGameplay();
        var boulders = new GameObject("Boulders").AddComponent<BoulderManager>();
        var group = Child(boulders.gameObject, "Group");
        var piece = Child(group, "Piece");
        piece.transform.position = new Vector3(1, 0);
        piece.AddComponent<BoxCollider2D>();
        // A single boulder piece at x 1 is touched by the hero's collider. It belongs to Group,
        // which sits under the BoulderManager.
        piece.AddComponent<Boulder>().SendMessage("OnTriggerEnter2D", heroCollider);
        Carry<CharacterItem_Bomb>(ItemTypes.Bomb);

        hero.UseItem(ItemTypes.Bomb);
        Engine.Run(1);
        hero.UseItem(ItemTypes.Bomb);
        hero.transform.position = new Vector3(5, 0);
        // The second use, one second after the first, adds no bomb: only one Bomb exists.
        Assert.Single(Object.FindObjectsOfType<Bomb>());
        Engine.Run(3);

        // Four seconds after the drop, boulder 0 is removed, and no ending occurs because the hero
        // has moved to x 5. The group is switched off within a further 1.1 s.
        Assert.Equal(new List<int> { 0 }, BoulderManager.GetCurrentRemovedBoulders());
        Assert.Empty(endings);
        Engine.Run(1.1f);
        Assert.False(group.activeSelf);
        // At about 5.1 s the bomb can be used again, and with the hero standing on it the
        // explosion ends the run with CaughtByOwnBomb.
        hero.UseItem(ItemTypes.Bomb);
        Engine.Run(3.1f);
        Assert.Equal(new[] { EndingTypes.CaughtByOwnBomb }, endings);
    }

    [Fact]
    public void ShovelAndSuperSwordTakeTilesAway()
    {
        PlayGameplay();
        // Seven leaf cells. The shovel aimed at (0,-1) removes only that one, which leaves 6.
        var cells = new[] { new Vector3Int(0, -1), new Vector3Int(0, 0), new Vector3Int(1, 0), new Vector3Int(0, 1), new Vector3Int(1, 1), new Vector3Int(0, 2), new Vector3Int(1, 2) };
        var tilemap = Leaves(cells);
        Carry<CharacterItem_Shovel>(ItemTypes.Shovel);

        hero.UseItem(ItemTypes.Shovel, new Vector3Int(0, -1));
        Engine.Run(0.3f);
        Assert.Null(tilemap.GetTile(new Vector3Int(0, -1)));
        Assert.Equal(6, cells.Count(c => tilemap.GetTile(c) != null));

        hero.TransformIntoSuperLonk();
        var sword = (CharacterItem_SuperSword)hero.GetItem(ItemTypes.SuperSword);
        Engine.Frame();
        sword.Slash();
        Assert.True(sword.GetComponent<BoxCollider2D>().enabled);
        // One hit from the super sword's collider clears the remaining six. The removed-tile list
        // then holds all seven in the order of cells, including the one dug by the shovel. The
        // collider is off again within 0.2 s.
        sword.SendMessage("OnTriggerEnter2D", tilemap.GetComponent<Collider2D>());
        Engine.Run(0.2f);

        Assert.All(cells, c => Assert.Null(tilemap.GetTile(c)));
        Assert.False(sword.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(cells, TilemapManager.GetCurrentRemovedTiles());
    }

    [Fact]
    public void TheCompassPointsAtTheMarkerOnceTheHeroStandsStill()
    {
        PlayGameplay();
        var marker = new GameObject("Marker").AddComponent<EndingPositionMarker>();
        marker.transform.position = new Vector3(0, 10);
        var hints = new GameObject("Hints");
        hints.SetActive(false);
        // The Hints object is inactive while initialMarker is set, so the field is in place before
        // HintList starts.
        Set(hints.AddComponent<HintList>(), "initialMarker", marker);
        hints.SetActive(true);
        var compass = Carry<CharacterItem_Compass>(ItemTypes.Compass);
        var background = Get<Transform>(compass, "compassBg");
        var arrow = Get<Transform>(compass, "arrow");

        Engine.Run(0.5f);
        // The compass background is still hidden, at scale zero, after 0.5 s of standing still and
        // fully shown at 3.5 s.
        Assert.Equal(Vector3.zero, background.localScale);
        Engine.Run(3);

        Assert.Equal(Vector3.one, background.localScale);
        // The marker sits straight above at (0,10), so the arrow's z angle is 90 degrees.
        Assert.Equal(90f, arrow.eulerAngles.z, 1);
    }

    [Fact]
    public void TheChickenSlowsTheFall()
    {
        PlayGameplay();
        var chicken = Carry<CharacterItem_Chicken>(ItemTypes.Chicken);
        hero.character.Grounded = false;
        Engine.Run(2);

        // Two seconds airborne with the chicken hold the fall at -10 while it flaps. Landing then
        // restores a terminalVelocity of 20 and stops the flapping.
        Assert.Equal(-10f, hero.character.Velocity.y, 3);
        Assert.True(chicken.GetComponent<Animator>().GetBool("IsFlapping"));

        hero.character.Grounded = true;
        Engine.Run(0.1f);
        Assert.Equal(20f, hero.character.terminalVelocity);
        Assert.False(chicken.GetComponent<Animator>().GetBool("IsFlapping"));
    }

    [Fact]
    public void APizzaRotsAfterItsTimeOrIsGivenAway()
    {
        PlayGameplay();
        var narrated = new List<string>();
        Events.Subscribe<E_Narrate>(new GameObject("listener"), e => narrated.Add(e.text));
        Carry<CharacterItem_Pizza>(ItemTypes.Pizza);
        Engine.Run(59);
        // The pizza is still held at 59 s and gone by 60.1 s. It narrates once and applies a
        // single force of (2,3) to the one Rigidbody2D.
        Assert.True(hero.HasItem(ItemTypes.Pizza));
        Engine.Run(1.1f);

        Assert.False(hero.HasItem(ItemTypes.Pizza));
        Assert.Equal(new[] { "The pizza went bad." }, narrated);
        Assert.Equal(new Vector2(2, 3), Object.FindObjectOfType<Rigidbody2D>().Forces.Single());

        var pizza = Carry<CharacterItem_Pizza>(ItemTypes.Pizza);
        var to = new GameObject("Princess").transform;
        to.position = new Vector3(4, 0);
        bool given = false;
        Engine.Run(59);
        // The second pizza is given away at 59 s. The give completes between 1.5 and 2.5 s later,
        // and the pizza never rots in that time, since only one narration is recorded.
        pizza.Give(to).Done(() => given = true);
        Engine.Run(1.5f);
        Assert.False(given);
        Engine.Run(1);

        Assert.True(given);
        Assert.False(hero.HasItem(ItemTypes.Pizza));
        Assert.Single(narrated);
    }

    [Fact]
    public void MrHugsHugsWhatIsInFrontOrFails()
    {
        PlayGameplay();
        var mrHugs = Carry<CharacterItem_MrHugs>(ItemTypes.MrHugs);
        var target = new GameObject("Minion");
        // The target is at x -4, behind the hero while it faces right, so the first use fails and
        // plays the failed sound.
        target.transform.position = new Vector3(-4, 0);
        var collider = target.AddComponent<BoxCollider2D>();
        var huggable = target.AddComponent<Huggable>();

        hero.UseItem(ItemTypes.MrHugs);
        Assert.Equal(1, mrHugs.failedHugSound.PlayCount);
        Engine.Run(1);

        hero.FaceTo(false);
        hero.UseItem(ItemTypes.MrHugs);
        // While the hug runs, pause is disabled and the target's collider is off. Both are
        // restored once it ends, by which time the hero has moved to about -3.75.
        Assert.True(GameplayDirector.instance.PauseDisabled);
        Assert.False(collider.enabled);
        Engine.Run(2);
        Assert.Equal(1, huggable.hugs);
        Engine.Run(4);

        Assert.Equal(-3.75f, hero.transform.position.x, 2);
        Assert.True(collider.enabled);
        Assert.False(GameplayDirector.instance.PauseDisabled);
        Assert.Equal(1, mrHugs.validHugSound.PlayCount);
    }

    [Fact]
    public void ItemsAreWithdrawnAndSacrificed()
    {
        PlayGameplay();
        var sword = Carry<CharacterItem_Sword>(ItemTypes.Sword);
        var map = Carry<CharacterItem_Map>(ItemTypes.Map);
        Engine.Frame();
        bool? mapPicked = null;
        Events.Subscribe<E_MapPicked>(new GameObject("listener"), e => mapPicked = e.picked);
        hero.UseItem(ItemTypes.Sword);

        // Withdrawing all items ends the sword's use and hides its active object.
        hero.WithdrawAllItems();
        Assert.False(sword.InUse || sword.ActiveGameObject.activeSelf);
        map.PrepareToSacrifice();
        // Once the map is prepared and removed, its pick event reports false, and after a frame
        // the map object is destroyed while the sword stays.
        hero.RemoveTreasure(ItemTypes.Map);
        Engine.Frame();

        Assert.False(mapPicked);
        Assert.Equal(new[] { ItemTypes.Sword }, hero.currentItems.Select(i => i.ItemType));
        Assert.True(map == null);
    }

    [Fact]
    public void TheBagCollectsEachRupeeItTouchesOnce()
    {
        PlayGameplay();
        var bag = Carry<CharacterItem_Bag>(ItemTypes.Bag);
        var rupee = new GameObject("Rupee");
        var collider = rupee.AddComponent<BoxCollider2D>();
        rupee.AddComponent<Rupee>();
        Engine.Frame();

        bag.SendMessage("OnTriggerEnter2D", collider);
        // The same rupee is touched twice but counted once, and it is destroyed within 0.6 s.
        bag.SendMessage("OnTriggerEnter2D", collider);
        Engine.Run(0.6f);

        Assert.Equal(1, bag.CurrentAmount);
        Assert.True(rupee == null);
    }
}
