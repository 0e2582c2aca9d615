/// <summary>
/// Payload carrying the time value to set on the UI timer.
/// </summary>
public struct E_UITimer_SetTime
{
    public float time;
}
