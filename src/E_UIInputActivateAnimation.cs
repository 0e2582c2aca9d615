/// <summary>
/// Payload pairing a UI input animation with the input type it targets.
/// </summary>
public struct E_UIInputActivateAnimation
{
    public UIInputAnimation animation;
    public UIInputType inputType;
}
