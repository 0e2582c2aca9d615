using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

/// <summary>
/// Copies the transition settings of roomTemplate onto every room of the ProCamera2DRooms on this
/// object.
/// </summary>
public class RoomFixer : MonoBehaviour
{
    public Room roomTemplate;

	void Start ()
    {
    }

    private void ApplyRoomTemplate()
    {
        var pc2d = GetComponent<ProCamera2DRooms>();
        
        foreach(var r in pc2d.Rooms)
        {
            r.TransitionDuration = roomTemplate.TransitionDuration;
            r.TransitionEaseType = roomTemplate.TransitionEaseType;
        }
    }
}
