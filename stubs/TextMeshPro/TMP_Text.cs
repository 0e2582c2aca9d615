// Stand-in for TextMeshPro's text components (TMP_Text, TextMeshProUGUI): working text holders that
// keep the text, colour and sprite asset they were given; nothing is rendered.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        [UnityEngine.SerializeField] string m_text = "";

        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public TMP_SpriteAsset spriteAsset { get; set; }
        public float fontSize { get; set; } = 36f;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
