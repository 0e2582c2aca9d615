/// <summary>
/// Payload flag telling whether the camera zone is visible.
/// </summary>
public struct E_VisibleCameraZone
{
    public bool visible;
}
