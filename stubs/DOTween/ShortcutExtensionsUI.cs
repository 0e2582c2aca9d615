// Stand-in for DOTween's UI module (DG.Tweening): working replacement — the DO* shortcuts on UI
// graphics, built on DOTween.To like the other shortcuts.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensionsUI
    {
        public static TweenerCore<float> DOFade(this Graphic target, float endValue, float duration) =>
            DOTween.To(() => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration).SetTarget(target);
    }
}
