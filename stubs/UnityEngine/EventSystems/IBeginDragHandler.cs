// Stand-in for the Unity engine's UI drag handler interface: plain stand-in, the interface itself.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
}
