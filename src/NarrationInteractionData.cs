/// <summary>
/// One interaction a narration offers.
/// </summary>
public class NarrationInteractionData
{
}
