/// <summary>
/// Payload choosing a particle type and whether to play it.
/// </summary>
public struct E_ParticleFX
{
    public ParticlesType type;
    public bool play;
}
