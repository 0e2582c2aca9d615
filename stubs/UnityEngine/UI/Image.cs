// Stand-in for the Unity engine's UI Image: plain stand-in, a data holder for the sprite, colour and fill amount it would draw.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get; set; } = 1f;
    }
}
