/*
 * Carries one narration request as event data. By default it hides the map zone, has an empty
 * header and uses the shared OnlyNarration interaction.
 */
using UnityEngine;

public class E_Narrate
{
    public string text;
    public NarrationBehaviour behaviour;
    public bool interactionVisible;
    public bool forceOptions;
    public bool useLetterBox;
    public float overrideStayTime;
    public bool hideMapZone = true;
    public string header = "";
    public INarrrationInteraction narrationInteraction = OnlyNarration;

    public static readonly INarrrationInteraction OnlyNarration = new OnlyNarration();
}
