// Stand-in for ProCamera2D's rooms extension: plain stand-in. Rooms are rectangles; while automatic
// activation is on, each frame the room holding the camera targets' middle becomes current and
// OnStartedTransition(to, from) is raised (-1 is no room). No camera move is animated.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum EaseType
    {
        EaseInOut,
        EaseOut,
        EaseIn,
        Linear
    }

    [Serializable]
    public class Room
    {
        public string ID = "";
        public Rect Dimensions;
        public float TransitionDuration = 1f;
        public EaseType TransitionEaseType;
    }

    [Serializable]
    public class RoomEvent : UnityEvent<int, int> { }

    public class ProCamera2DRooms : MonoBehaviour
    {
        public List<Room> Rooms = new List<Room>();
        public bool AutomaticRoomActivation = true;
        public RoomEvent OnStartedTransition = new RoomEvent();

        Room current;

        public int CurrentRoomIndex => current == null ? -1 : Rooms.IndexOf(current);
        public Room CurrentRoom => CurrentRoomIndex < 0 ? null : current;

        public Room GetRoom(string roomID) => Rooms.Find(r => r.ID == roomID);

        public void RemoveRoom(string roomID) => Rooms.RemoveAll(r => r.ID == roomID);

        public void EnterRoom(string roomID, bool useTransition = true) => EnterRoom(Rooms.IndexOf(GetRoom(roomID)), useTransition);

        public void EnterRoom(int roomIndex, bool useTransition = true)
        {
            int from = CurrentRoomIndex;
            if (roomIndex == from)
                return;
            current = roomIndex < 0 ? null : Rooms[roomIndex];
            OnStartedTransition.Invoke(roomIndex, from);
        }

        /// <summary>Enters at once the room that holds the targets now.</summary>
        public void RefreshRoom(bool useTransition = true)
        {
            Vector3 point = GetComponent<ProCamera2D>().TargetsMidPoint;
            EnterRoom(Rooms.FindIndex(r => r.Dimensions.Contains(point)), useTransition);
        }

        void Update()
        {
            if (AutomaticRoomActivation)
                RefreshRoom();
        }
    }
}
