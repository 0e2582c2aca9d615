/// <summary>
/// Has no fields, so a value carries nothing beyond its type.
/// </summary>
public struct E_DeactivateCurrentPedestal
{
}
