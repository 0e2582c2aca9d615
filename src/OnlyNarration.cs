/// <summary>
/// A narration with nothing to choose: it offers no interactions.
/// </summary>
public class OnlyNarration : INarrrationInteraction
{
    public NarrationInteractionData[] GetInteractions()
    {
        return new NarrationInteractionData[0];
    }
}
