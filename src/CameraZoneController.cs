using UnityEngine;

/// <summary>
/// The on-screen name of the camera zone the hero is in; cinematics and portals hide it meanwhile.
/// </summary>
public class CameraZoneController : MonoBehaviour
{
    public bool Visible
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    private void Awake()
    {
        Events.Subscribe<E_VisibleCameraZone>(gameObject, e => Visible = e.visible);
    }
}
