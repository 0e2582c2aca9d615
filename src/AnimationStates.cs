/// <summary>
/// The game's own animation states shared by the characters, beyond Platformer PRO's.
/// </summary>
public static class AnimationStates
{
    public const PlatformerPro.AnimationState TetraGemPickup = (PlatformerPro.AnimationState)4100;
    public const PlatformerPro.AnimationState Surprised = (PlatformerPro.AnimationState)4101;
}
