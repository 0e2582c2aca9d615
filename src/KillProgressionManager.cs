/*
 * Counts down from the child count as Progress is called. Once the count reaches zero or below, it
 * shows its localized text as a treasure message or as a sequential narration, and shows nothing
 * for None.
 */
using I2.Loc;
using UnityEngine;

public class KillProgressionManager : MonoBehaviour
{

    public enum MessageType
    {
        None,
        TreasureText,
        Narration
    }

    public MessageType messageOnUnlock = MessageType.TreasureText;
    public float overrideTextTime = -1;

    public LocalizedString text;

    private int total;
    private void Start()
    {
        total = this.transform.childCount;
    }

    public void Progress()
    {
        total--;

        // Calls made after the count reaches zero show the message again, because total keeps
        // decreasing.
        if (total <= 0)
        {
            ShowMessage();
        }
    }

    void ShowMessage()
    {
        switch (messageOnUnlock)
        {
            case MessageType.TreasureText:
                {
                    TreasureTextManager.DisplayMessageByLocalizationKey(text.mTerm, this.overrideTextTime);
                }
                break;
            case MessageType.Narration:
                {
                    Events.Trigger(new E_Narrate() { text = text , behaviour = NarrationBehaviour.Secuential});
                }
                break;
        }
    }
}
