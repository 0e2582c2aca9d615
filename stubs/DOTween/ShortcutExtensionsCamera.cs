// Stand-in for DOTween's Camera shortcuts: working replacement, tweens of the orthographic size and
// the viewport rect.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// DORect takes its start rect on the first update, and both tweens target the camera.
    /// </summary>
    public static class ShortcutExtensionsCamera
    {
        public static TweenerCore<float> DOOrthoSize(this Camera target, float endValue, float duration) =>
            DOTween.To(() => target.orthographicSize, v => target.orthographicSize = v, endValue, duration).SetTarget(target);

        public static TweenerCore<float> DORect(this Camera target, Rect endValue, float duration)
        {
            Rect? start = null;
            float t = 0f;
            return DOTween.To(() => t, v =>
            {
                t = v;
                Rect s = start ??= target.rect;
                target.rect = new Rect(s.x + (endValue.x - s.x) * v, s.y + (endValue.y - s.y) * v,
                    s.width + (endValue.width - s.width) * v, s.height + (endValue.height - s.height) * v);
            }, 1f, duration).SetTarget(target);
        }
    }
}
