using Bridavia.Services.Bootstrapper;

public class RewiredSwitchAppletControllerConnectionPopupProvider : DummyControllerConnectionPopupProvider
{
    public RewiredSwitchAppletControllerConnectionPopupProvider()
    {
        // Logs that this service fell back to the dummy one.
        Utils.WarningWrongService<RewiredSwitchAppletControllerConnectionPopupProvider, DummyControllerConnectionPopupProvider>();
    }
}
