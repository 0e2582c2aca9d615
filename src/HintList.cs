using UnityEngine;

/// <summary>
/// The ending markers of the level; the current one is where the compass points when picked.
/// </summary>
public class HintList : MonoBehaviour
{
    public static EndingPositionMarker currentMarker;

    [SerializeField] private EndingPositionMarker initialMarker;

    private void Awake()
    {
        currentMarker = initialMarker;
        Events.Subscribe<E_NewEndingMark>(gameObject, e => currentMarker = e.marker);
    }
}
