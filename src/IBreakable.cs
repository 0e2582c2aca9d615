/// <summary>
/// Contract for objects that can be broken by a single Break call.
/// </summary>
public interface IBreakable
{
    void Break();
}
