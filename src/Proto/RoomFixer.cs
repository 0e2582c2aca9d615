/*
 * Adds an editor context-menu action that rounds each ProCamera2D room to a whole-unit size and
 * shifts its corner so the room's centre lands on a whole unit.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/RoomFixer")]
    public class RoomFixer : MonoBehaviour
    {
        void Start()
        {
            
        }

        [ContextMenu("Fix rooms")]
        void FixRooms() {
            var cameraRooms = GetComponent<ProCamera2DRooms>();
            foreach (var room in cameraRooms.Rooms) {
                float width = Mathf.Round(room.Dimensions.width);
                float height = Mathf.Round(room.Dimensions.height);
                // Odd sizes get a half-unit offset. For example, xMin 3.7 with width 4.8 becomes
                // width 5 and xMin 3.5, which puts the centre at 6.
                room.Dimensions = new Rect(Mathf.Floor(room.Dimensions.xMin) + (width % 2 == 0 ? 0 : 0.5f), Mathf.Floor(room.Dimensions.yMin) + (height % 2 == 0 ? 0 : 0.5f), width, height);
            }
        }
    }
}
