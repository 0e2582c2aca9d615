using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Raises onDoubleClick when two clicks on this object come within maxTimeBetweenClicks seconds of
/// real time.
/// </summary>
public class DoubleClickEvent : MonoBehaviour, IPointerClickHandler
{
    public float maxTimeBetweenClicks = 0.3f;

    public event Action onDoubleClick;

    private float lastClickTime = float.NegativeInfinity;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (Time.unscaledTime - lastClickTime <= maxTimeBetweenClicks)
        {
            // A third click starts a new pair.
            lastClickTime = float.NegativeInfinity;
            onDoubleClick?.Invoke();
        }
        else
        {
            lastClickTime = Time.unscaledTime;
        }
    }
}
