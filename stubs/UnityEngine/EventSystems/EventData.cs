// Stand-in for the Unity engine's UI event data: plain stand-in, the payloads ExecuteEvents hands to handlers.
namespace UnityEngine.EventSystems
{
    public enum MoveDirection { Left, Up, Right, Down, None }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public abstract class AbstractEventData
    {
        public bool used { get; private set; }
        public void Use() => used = true;
    }

    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem) { currentEventSystem = eventSystem; }

        public EventSystem currentEventSystem { get; }
        public GameObject selectedObject
        {
            // With no event system this gives null and the setter does nothing, while Unity's
            // BaseEventData would throw a NullReferenceException.
            get => currentEventSystem?.currentSelectedGameObject;
            set => currentEventSystem?.SetSelectedGameObject(value, this);
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public RaycastResult pointerCurrentRaycast { get; set; }
    }

    public class AxisEventData : BaseEventData
    {
        public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }

        public MoveDirection moveDir { get; set; }
        public Vector2 moveVector { get; set; }
    }
}
