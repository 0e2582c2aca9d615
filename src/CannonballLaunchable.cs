/*
 * A Launchable that leaves path start, path end, showing and cannon failure empty; hiding it only
 * blocks the hero's input.
 */
using UnityEngine;

public class CannonballLaunchable : Launchable
{
    public override void OnCannonFail()
    {
    }
    protected override void HideReal()
    {
        Hero.instance.InputState = HeroInputState.Blocked;
    }

    protected override void OnPathStart()
    {
    }

    protected override void OnPathEnded()
    {
    }

    protected override void ShowReal()
    {
    }
}
