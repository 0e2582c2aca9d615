// Stand-in for the Unity engine's UI ScrollRect: plain stand-in, a data holder for its viewport and
// the vertical scroll position (1 = top, 0 = bottom); nothing is laid out or dragged.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform m_Viewport;

        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public float verticalNormalizedPosition { get; set; } = 1f;
    }
}
