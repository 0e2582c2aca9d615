// Stand-in for DOTween's audio shortcuts: working replacement, tweens of an AudioSource's volume and
// an AudioLowPassFilter's cutoff frequency.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensionsAudio
    {
        public static TweenerCore<float> DOFade(this AudioSource target, float endValue, float duration) =>
            DOTween.To(() => target.volume, v => target.volume = v, endValue, duration).SetTarget(target);

        public static TweenerCore<float> DOCutoffFrequency(this AudioLowPassFilter target, float endValue, float duration) =>
            DOTween.To(() => target.cutoffFrequency, v => target.cutoffFrequency = v, endValue, duration).SetTarget(target);
    }
}
