// Stand-in for the Unity engine's RectTransform: plain stand-in, the Transform of a UI object. Adding it replaces
// the object's Transform; the anchored position is the local position in the plane; the size is a stored value.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 sizeDelta { get; set; }
    }
}
