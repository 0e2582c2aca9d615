/// <summary>
/// The hero's own animation states, beyond Platformer PRO's.
/// </summary>
public static class HeroAnimationState
{
    public const PlatformerPro.AnimationState Grab = (PlatformerPro.AnimationState)4200;
    public const PlatformerPro.AnimationState IntroPayIttakeagoodlook = (PlatformerPro.AnimationState)4201;
    public const PlatformerPro.AnimationState JumpVictory = (PlatformerPro.AnimationState)4202;
}
