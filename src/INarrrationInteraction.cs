/// <summary>
/// Contract returning the narration interaction data that an object offers.
/// </summary>
public interface INarrrationInteraction
{
    NarrationInteractionData[] GetInteractions();
}
