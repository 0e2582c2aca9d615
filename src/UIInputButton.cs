using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An on-screen button: held while the pointer is down on it, Down on the frame after it is pressed
/// and Up on the frame after it is released. The event system hands a touch on before the frame's
/// scripts run, so the press reaches that frame's readers; here it arrives between frames.
/// </summary>
public class UIInputButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private int downFrame = -1;
    private int upFrame = -1;

    public bool Pressed { get; private set; }
    public bool Down => downFrame == Time.frameCount;
    public bool Up => upFrame == Time.frameCount;

    public event Action<bool> OnButtonStateChange;

    public void OnPointerDown(PointerEventData eventData) => SetPressed(true);
    public void OnPointerUp(PointerEventData eventData) => SetPressed(false);

    private void SetPressed(bool pressed)
    {
        if (Pressed == pressed) return;
        Pressed = pressed;
        if (pressed) downFrame = Time.frameCount + 1;
        else upFrame = Time.frameCount + 1;
        OnButtonStateChange?.Invoke(pressed);
    }
}
