// Stand-in for DOTween (DG.Tweening): working replacement — the DO* shortcuts on SpriteRenderer.
// Each tween's target is the renderer, so DOKill and DOTween.Kill find it.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensionsSprite
    {
        public static TweenerCore<Color> DOColor(this SpriteRenderer target, Color endValue, float duration) =>
            DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        public static TweenerCore<float> DOFade(this SpriteRenderer target, float endValue, float duration) =>
            DOTween.To(() => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration).SetTarget(target);
    }
}
