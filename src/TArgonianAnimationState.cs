/// <summary>
/// The animation states of the hero's transformation into the super form, beyond Platformer PRO's.
/// </summary>
public static class TArgonianAnimationState
{
    public const PlatformerPro.AnimationState Metamorphosis1 = (PlatformerPro.AnimationState)4300;
    public const PlatformerPro.AnimationState Metamorphosis2 = (PlatformerPro.AnimationState)4301;
    public const PlatformerPro.AnimationState WakeUp = (PlatformerPro.AnimationState)4302;
}
