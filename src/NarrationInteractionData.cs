using I2.Loc;
using UnityEngine.Events;

/// <summary>
/// One interaction a narration offers: the option's text and what choosing it does.
/// </summary>
[System.Serializable]
public class NarrationInteractionData
{
    public LocalizedString text;
    public UnityEvent onChosen = new UnityEvent();
}
