/// <summary>
/// An empty marker struct whose only content is its type name.
/// </summary>
public struct E_UITimer_Hide
{
}
