// Stand-in for DOTween (DG.Tweening): working replacement of the shake shortcut on Transform and
// of DORewind on components.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensionsShake
    {
        /// <summary>
        /// Moves the local position back and forth by up to the strength, vibrato times a second
        /// in turning directions, weaker towards the end when fadeOut, and ends where it started.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector3 start = default;
            float shakes = Math.Max(1, vibrato * duration);
            var tween = DOTween.To(() => 0f, t =>
            {
                float angle = (float)Math.Floor(t * shakes) * (180f + randomness) * Mathf.Deg2Rad;
                float amount = t >= 1f ? 0f : strength * (fadeOut ? 1f - t : 1f);
                var offset = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0f) * amount;
                if (snapping) offset = new Vector3(Mathf.Round(offset.x), Mathf.Round(offset.y), 0f);
                target.localPosition = start + offset;
            }, 1f, duration).SetTarget(target).SetEase(Ease.Linear);
            tween.startup += () => start = target.localPosition;
            return tween;
        }

        public static int DORewind(this Component target) => DOTween.Rewind(target);
    }
}
