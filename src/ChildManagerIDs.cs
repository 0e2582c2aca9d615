/// <summary>
/// Identifiers for child managers; UICanvas is pinned explicitly to zero.
/// </summary>
public enum ChildManagerIDs
{
    UICanvas = 0
}
