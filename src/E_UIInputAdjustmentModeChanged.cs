/// <summary>
/// IEvent payload flagging whether UI input adjustment mode is active.
/// </summary>
public struct E_UIInputAdjustmentModeChanged : IEvent
{
    public bool active;
}
