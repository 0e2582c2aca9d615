/*
 * Checks the components that change scene objects by the player's progress, and those that report
 * optional progression. Altered builds an object whose alteration type and watched ending or
 * milestone are set before it wakes, so the component judges them against progress already
 * unlocked. The second test fires every kind of optional progression trigger at one id. It then
 * shows that a milestone manager unlocks its own id only once each of its children has been
 * hugged, and that the gameplay hint changes color when its id unlocks.
 */
using System.Collections.Generic;
using Bridavia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressionComponentTests : GameplayTest
{
    /// <summary>
    /// The object stays inactive while the fields are set, because Unity runs a component's Awake
    /// only once its object is active.
    /// </summary>
    GameObject Altered<T>(ProgressAlterationType type, string field, object value) where T : Component
    {
        var altered = new GameObject(typeof(T).Name + type);
        altered.SetActive(false);
        var component = altered.AddComponent<T>();
        Set(component, "alterationType", type);
        Set(component, field, value);
        altered.SetActive(true);
        return altered;
    }

    [Fact]
    public void ObjectsShowHideOrGoByTheEndingsAndMilestonesUnlocked()
    {
        var progression = Core.Get<IProgressionService>();
        // The ending is unlocked before gameplay starts, so the altered objects find it unlocked
        // when they wake.
        progression.UnlockEnding(EndingTypes.CaughtByOwnBomb);
        PlayGameplay();
        var shown = Altered<AlterWithEnding>(ProgressAlterationType.DisplayIfTrue, "endingType", EndingTypes.CaughtByOwnBomb);
        var hidden = Altered<AlterWithEnding>(ProgressAlterationType.HideIfTrue, "endingType", EndingTypes.CaughtByOwnBomb);
        var destroyed = Altered<AlterWithEnding>(ProgressAlterationType.DestroyIfTrue, "endingType", EndingTypes.CaughtByOwnBomb);
        var kept = Altered<AlterWithEnding>(ProgressAlterationType.DestroyIfTrue, "endingType", EndingTypes.HugDragon);
        var wall = new GameObject("Wall");
        wall.SetActive(false);
        var bombed = wall.AddComponent<AlterSpriteWithBomb>();
        bombed.spriteRenderer = wall.AddComponent<SpriteRenderer>();
        bombed.endingToAlter = EndingTypes.CaughtByOwnBomb;
        bombed.alteredSprite = new Sprite { name = "Hole" };
        wall.SetActive(true);
        var cannon = Altered<AlterWithMilestone>(ProgressAlterationType.DisplayIfTrue, "milestoneType", MilestoneTypes.CannonUsed);
        var sign = Altered<AlterWithMilestone>(ProgressAlterationType.HideIfTrue, "milestoneType", MilestoneTypes.CannonUsed);
        Engine.Frame();

        // destroyed == null relies on Unity's equality, which treats a destroyed object as null;
        // kept watches an ending that is still locked, so it survives.
        Assert.True(shown.activeSelf && !hidden.activeSelf && destroyed == null && kept != null);
        Assert.Same(bombed.alteredSprite, bombed.spriteRenderer.sprite);
        Assert.False(cannon.activeSelf);
        Assert.True(sign.activeSelf);
        progression.UnlockMilestone(MilestoneTypes.CannonUsed);
        // No frame runs between the unlock and the check, so the cannon has to react to the unlock
        // at once.
        Assert.True(cannon.activeSelf);
    }

    [Fact]
    public void OptionalProgressionComponentsUnlockTheirIds()
    {
        PlayGameplay();
        var optional = Core.Get<IOptionalProgressionService>();
        var unlocks = new List<string>();
        optional.OnOptionalProgressionUnlocked += unlocks.Add;
        var hint = new GameObject("Hint");
        hint.SetActive(false);
        hint.AddComponent<SpriteRenderer>();
        var gameplayHint = hint.AddComponent<OptionalProgressionGameplayHint>();
        gameplayHint.ids = new List<string> { "HUG_MIMIC" };
        // unlockedColor is the color expected once HUG_MIMIC unlocks; until then the sprite is
        // expected to stay white.
        gameplayHint.unlockedColor = Color.red;
        hint.SetActive(true);

        var area = new GameObject("Area");
        area.AddComponent<BoxCollider2D>();
        area.AddComponent<OnEnterAreaProgression>().id = "CHICKEN_TO_THE_BARN";
        var target = new GameObject("Target").AddComponent<OnDamagedProgression>();
        target.id = "CHICKEN_TO_THE_BARN";
        target.withItem = true;
        target.item = ItemTypes.Sword;
        var button = new GameObject("Button").AddComponent<Button>();
        button.gameObject.AddComponent<OnButtonClickedProgression>().id = "CHICKEN_TO_THE_BARN";
        var generic = new GameObject("Generic").AddComponent<GenericOptionalProgressionComponent>();
        generic.id = "CHICKEN_TO_THE_BARN";
        Engine.Frame();

        // Six calls target the same id, including a second entry and a hit with the wrong item,
        // and only four unlock events are expected from them.
        area.SendMessage("OnTriggerEnter2D", heroCollider);
        area.SendMessage("OnTriggerEnter2D", heroCollider);
        target.OnDamage(new Damage { item = ItemTypes.Shotgun });
        target.OnDamage(new Damage { item = ItemTypes.Sword });
        button.onClick.Invoke();
        generic.TriggerUnlock();
        Assert.Equal(4, unlocks.Count);
        Assert.True(optional.IsUnlocked("CHICKEN_TO_THE_BARN"));
        Assert.Equal(Color.white, hint.GetComponent<SpriteRenderer>().color);

        var mimics = new GameObject("Mimics").AddComponent<MilestoneProgressionManager>();
        mimics.id = "HUG_MIMIC";
        var hugs = new[] { Child(mimics.gameObject, "A"), Child(mimics.gameObject, "B") };
        foreach (var hug in hugs) hug.AddComponent<OnHugNotifyOptionalProgression>();
        Engine.Frame();
        // Hugging the same child twice is not enough; the id unlocks only after the second child
        // is hugged too.
        hugs[0].SendMessage("OnHugEnd");
        hugs[0].SendMessage("OnHugEnd");
        Assert.False(optional.IsUnlocked("HUG_MIMIC"));
        hugs[1].SendMessage("OnHugEnd");
        Assert.True(optional.IsUnlocked("HUG_MIMIC"));
        Assert.Equal(Color.red, hint.GetComponent<SpriteRenderer>().color);
    }
}
