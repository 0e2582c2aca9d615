/// <summary>
/// The arena's kill count passed the massacre threshold once its ending was no longer offered.
/// </summary>
public struct E_CollapseArenaBridge
{
}
