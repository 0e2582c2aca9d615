/*
 * Adapts the hero to being launched. Path start calls EnableCovers with both flags false, and path
 * end restores input and re-enables the covers. Hiding and showing toggle the hero's visibility,
 * and a failed cannon shot loads the faulty-shot ending after half a second.
 */
using UnityEngine;
public class HeroLaunchable : Launchable
{
    Hero hero;
    private void Awake()
    {
        hero = GetComponent<Hero>();
    }

    public override void OnCannonFail()
    {
        GameplayDirector.LoadEnding(EndingTypes.FaultyCannonShot, 0.5f);
    }

    protected override void OnPathEnded()
    {
        hero.InputState = HeroInputState.Enabled;
        TilemapManager.EnableCovers();
    }

    protected override void OnPathStart()
    {
        TilemapManager.EnableCovers(false, false);
    }

    protected override void HideReal()
    {
        hero.Visible = false;
    }

    protected override void ShowReal()
    {
        hero.Visible = true;
    }
}
