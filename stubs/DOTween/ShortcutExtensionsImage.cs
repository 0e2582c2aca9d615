// Stand-in for DOTween's UI module (DG.Tweening): working replacement — the fill shortcut on UI
// images, built on DOTween.To like the other shortcuts.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensionsImage
    {
        public static TweenerCore<float> DOFillAmount(this Image target, float endValue, float duration) =>
            DOTween.To(() => target.fillAmount, x => target.fillAmount = Mathf.Clamp01(x), endValue, duration).SetTarget(target);
    }
}
