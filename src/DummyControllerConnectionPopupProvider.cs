/// <summary>
/// Controller connection popup service whose Show does nothing, so no popup appears.
/// </summary>
public class DummyControllerConnectionPopupProvider : IControllerConnectionPopupService
{
    public void Show()
    {
        
    }
}
