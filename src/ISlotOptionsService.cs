/*
 * Contract for the slot's text speed scale, whose setter can optionally raise a change event.
 */
using System;

public interface ISlotOptionsService
{
    event Action<SlotOptionsData> onDataChanged;
    float TextSpeedScale { get; }
    void SetTextSpeedScale( float speed, bool triggerChangedEvent = false );
}
