/// <summary>
/// Contract for showing the controller connection popup.
/// </summary>
public interface IControllerConnectionPopupService
{
    void Show();
}
