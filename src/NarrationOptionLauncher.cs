using I2.Loc;
using UnityEngine;

/// <summary>
/// Narrates its text with its options, and the narration stays until one is chosen.
/// </summary>
public class NarrationOptionLauncher : MonoBehaviour, INarrrationInteraction
{
    [SerializeField] private LocalizedString text;
    [SerializeField] private NarrationInteractionData[] options = new NarrationInteractionData[0];

    public NarrationInteractionData[] GetInteractions()
    {
        return options;
    }

    public void TriggerOptions()
    {
        Events.Trigger(new E_Narrate
        {
            text = text,
            forceOptions = true,
            narrationInteraction = this
        });
    }
}
