/*
 * Copies the transition duration and ease type from a template room onto every room of the
 * ProCamera2DRooms component on the same object.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class RoomFixer : MonoBehaviour
{
    public Room roomTemplate;

	void Start ()
    {
    }

    private void ApplyRoomTemplate()
    {
        var rooms = GetComponent<ProCamera2DRooms>();
        
        foreach(var room in rooms.Rooms)
        {
            room.TransitionDuration = roomTemplate.TransitionDuration;
            room.TransitionEaseType = roomTemplate.TransitionEaseType;
        }
    }
}
