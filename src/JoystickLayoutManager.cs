/// <summary>
/// A layout manager that builds the button layout for each joystick type with
/// MapsUtils.GenerateJoystickDisposal.
/// </summary>
public class JoystickLayoutManager : LayoutManager<JoystickTypes, ButtonLayout>
{
    protected override ButtonLayout GenerateData(JoystickTypes type)
    {
        return MapsUtils.GenerateJoystickDisposal(type);
    }
}
