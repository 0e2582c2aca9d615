/// <summary>
/// Payload flag turning life scene button interactivity on or off.
/// </summary>
public struct E_LifeSceneButtonInteractivity
{
    public bool enabled;
}
