/// <summary>
/// Contract for objects the player can interact with, exposing availability and an Interact call.
/// </summary>
public interface IInteractable
{
    bool IsInteractionAvailable { get; }

    void Interact();
}
