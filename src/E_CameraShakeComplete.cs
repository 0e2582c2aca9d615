/// <summary>
/// Raised when a camera shake has finished.
/// </summary>
public struct E_CameraShakeComplete
{
}
