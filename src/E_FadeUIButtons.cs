/// <summary>
/// Payload flag for fading UI buttons, with fadeOut choosing the direction.
/// </summary>
public struct E_FadeUIButtons
{
    public bool fadeOut;
}
