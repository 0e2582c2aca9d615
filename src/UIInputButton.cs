using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An on-screen button: held while the pointer is down on it, Down on the frame it is pressed and
/// Up on the frame it is released.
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
        if (pressed) downFrame = Time.frameCount;
        else upFrame = Time.frameCount;
        OnButtonStateChange?.Invoke(pressed);
    }
}
