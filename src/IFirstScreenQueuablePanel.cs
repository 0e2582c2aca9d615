/// <summary>
/// Contract for first-screen panels, which expose a single Activate call.
/// </summary>
public interface IFirstScreenQueuablePanel
{
    void Activate();
}
