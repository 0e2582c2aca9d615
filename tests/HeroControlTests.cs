/*
 * Drives the hero through the shared gameplay fixture, advancing the engine clock and then reading
 * back its position, facing, input state and items. Every test calls PlayGameplay first. It then
 * toggles input, facing, visibility or the super form and checks the effect on the hero and on
 * whatever it carries.
 */
using PlatformerPro;
using UnityEngine;
using Xunit;

public class HeroControlTests : GameplayTest
{
    [Fact]
    public void InputIsEnabledDisabledAndBlockedAndAutomaticInputWalksTheHero()
    {
        PlayGameplay();
        hero.EnableAutomaticInput();
        hero.automaticInput.currentKey = AutomaticInputKey.Right;
        // One second of automatic Right input moves the hero from 0 to about 5 on x, checked to
        // one decimal place, and leaves it facing right with a scale x of 1.
        Engine.Run(1);
        Assert.Equal(5f, hero.transform.position.x, 1);
        Assert.Equal(1f, hero.transform.localScale.x);

        hero.SetPlayerInputEnabled(false);
        // The position stays at 5 with player input disabled, so automatic input no longer moves
        // the hero either.
        Engine.Run(1);
        Assert.Equal(5f, hero.transform.position.x, 1);
        Assert.False(hero.character.InputEnabled);

        hero.InputState = HeroInputState.Blocked;
        // A Blocked state survives re-enabling input, and only ReturnPlayerControl resets it to
        // Enabled and clears the character's input.
        hero.SetPlayerInputEnabled(true);
        Assert.Equal(HeroInputState.Blocked, hero.InputState);

        hero.ReturnPlayerControl();
        Assert.Equal(HeroInputState.Enabled, hero.InputState);
        Assert.Null(hero.character.Input);
        hero.EnableAutomaticInput();
        hero.automaticInput.currentKey = AutomaticInputKey.Left;
        // Two seconds leftward from 5 end at -5, which matches the same 5 units per second seen
        // above.
        Engine.Run(2);
        Assert.Equal(-5f, hero.transform.position.x, 1);
        Assert.Equal(-1f, hero.transform.localScale.x);
    }

    [Fact]
    public void FacingVisibilityAndTheSuperForm()
    {
        PlayGameplay();
        var sword = Carry<CharacterItem_Sword>(ItemTypes.Sword);

        hero.FaceTo(false);
        Assert.Equal(-1f, hero.transform.localScale.x);
        hero.FaceTo(true);
        Assert.Equal(1f, hero.transform.localScale.x);

        hero.Visible = false;
        // Hiding the hero also hides the carried sword, so both the renderer and the item object
        // are checked.
        Assert.False(hero.spriteRenderer.enabled || sword.gameObject.activeInHierarchy);
        hero.Visible = true;
        Assert.True(hero.spriteRenderer.enabled && sword.gameObject.activeInHierarchy);

        Assert.False(hero.isSuperLonk);
        hero.TransformIntoSuperLonk();
        Assert.True(hero.isSuperLonk);
        Assert.True(hero.HasItem(ItemTypes.SuperSword));
    }

    [Fact]
    public void TheActionButtonUsesTheLastItemPickedOrSlashesInTheSuperForm()
    {
        PlayGameplay();
        var button = TouchControls();
        var map = Carry<CharacterItem_Map>(ItemTypes.Map);
        var sword = Carry<CharacterItem_Sword>(ItemTypes.Sword);

        // The map is carried before the sword, so the press uses the sword, the later pick, and
        // leaves the map unused.
        Press(button);
        Assert.True(sword.InUse);
        Assert.False(map.InUse);

        hero.SetPlayerInputEnabled(false);
        Engine.Run(0.5f);
        // With input disabled the press does nothing, and by then the earlier swing has ended, so
        // the sword reads as not in use.
        Press(button);
        Assert.False(sword.InUse);

        hero.SetPlayerInputEnabled(true);
        hero.TransformIntoSuperLonk();
        Engine.Frame();
        // After the transformation and one frame, the press enables the super sword's collider
        // instead of using the ordinary sword.
        Press(button);
        Assert.True(hero.GetItem(ItemTypes.SuperSword).GetComponent<BoxCollider2D>().enabled);
        Assert.False(sword.InUse);
    }
}
