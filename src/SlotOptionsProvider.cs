/*
 * Holds the text speed option for the current save slot. It loads the value on construction and on
 * every slot change, and saves it whenever it is set. Listeners of onDataChanged get the value
 * after each reload, and after a set only when asked.
 */
using System;
public class SlotOptionsProvider : ISlotOptionsService
{
    const float DEFAULT_TEXT_SPEED = 1.2f;

    ISaveSlotService SaveSlotService => Bridavia.Core.Get<ISaveSlotService>();

    public float TextSpeedScale { get; private set; }

    public event Action<SlotOptionsData> onDataChanged;

    readonly string textSpeedScaleKey = "textSpeedScale";

    public SlotOptionsProvider()
    {
        SaveSlotService.onSlotChange += Reload;
        Reload();
    }

    void Reload()
    {
        SaveSlotService.Load<float>(SaveSlotService.CurrentSlot, textSpeedScaleKey, DEFAULT_TEXT_SPEED).Done(SetSpeedScale);
        // The event is raised right after Done is attached; if the load resolves later, listeners
        // see the old speed.
        TriggerChangedEvent(true);
    }

    void SetSpeedScale(float speedScale)
    {
        TextSpeedScale = speedScale;
    }

    public void SetTextSpeedScale(float speedScale, bool triggerChangedEvent = false)
    {
        TextSpeedScale = speedScale;
        NotifyModifiedFields(triggerChangedEvent);
    }

    void NotifyModifiedFields(bool triggerChangedEvent)
    {
        SaveSlotService.Save<float>(SaveSlotService.CurrentSlot, textSpeedScaleKey, TextSpeedScale);
        TriggerChangedEvent(triggerChangedEvent);
    }

    void TriggerChangedEvent(bool trigger)
    {
        SlotOptionsData data = new SlotOptionsData()
        {
            textSpeedScale = TextSpeedScale
        };

        if (trigger) onDataChanged?.Invoke(data);
    }
}
