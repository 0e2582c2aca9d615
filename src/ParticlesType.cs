/// <summary>
/// Particle effect kinds; Undefined is zero, so an unset field reads Undefined.
/// </summary>
public enum ParticlesType
{
	Undefined,
    Blood,
    SplashWater,
    InWater,
    SplashLava,
    InLava
}
