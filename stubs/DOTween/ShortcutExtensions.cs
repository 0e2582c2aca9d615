// Stand-in for DOTween (DG.Tweening): working replacement — the DO* shortcuts on Transform and
// CanvasGroup. Each tween's target is the component it moves, so DOKill and DOTween.Kill find it.
using System;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut wraps a getter and setter on the component in DOTween.To. The punch, jump and
    /// path tweens instead drive a float from 0 to 1 and take their starting pose in a startup
    /// callback.
    /// </summary>
    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored here, unlike DOTween, which rounds the values to
        /// integers.
        /// </summary>
        public static TweenerCore<Vector3> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.position, x => target.position = x, endValue, duration).SetTarget(target);
        public static TweenerCore<float> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration).SetTarget(target);
        public static TweenerCore<float> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration).SetTarget(target);
        public static TweenerCore<Vector3> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration).SetTarget(target);
        public static TweenerCore<float> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration).SetTarget(target);
        public static TweenerCore<float> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration).SetTarget(target);
        public static TweenerCore<Vector3> DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration).SetTarget(target);
        public static TweenerCore<Vector3> DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static TweenerCore<float> DOScaleX(this Transform target, float endValue, float duration) =>
            DOTween.To(() => target.localScale.x, x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z), endValue, duration).SetTarget(target);
        public static TweenerCore<float> DOScaleY(this Transform target, float endValue, float duration) =>
            DOTween.To(() => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration).SetTarget(target);
        /// <summary>
        /// The mode argument is ignored here. The Euler angles are interpolated component by
        /// component, unlike DOTween's Fast mode, which takes the shortest way round.
        /// </summary>
        public static TweenerCore<Vector3> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.To(() => target.eulerAngles, x => target.eulerAngles = x, endValue, duration).SetTarget(target);
        public static TweenerCore<Vector3> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.To(() => target.localEulerAngles, x => target.localEulerAngles = x, endValue, duration).SetTarget(target);

        /// <summary>Shakes the rotation by the punch, fading out, and ends where it started.</summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 start = default;
            var tween = DOTween.To(() => 0f, t =>
            {
                // Elasticity is ignored here, unlike DOTween, where it sets how far the shake
                // swings back past the start.
                float wave = (float)Math.Sin(t * Math.PI * 2 * Math.Max(1, vibrato)) * (1f - t);
                target.localEulerAngles = start + punch * wave;
            }, 1f, duration).SetTarget(target).SetEase(Ease.Linear);
            tween.startup += () => start = target.localEulerAngles;
            return tween;
        }

        /// <summary>Moves to the end value while rising and falling numJumps times by jumpPower.</summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 start = default;
            var move = DOTween.To(() => 0f, t =>
            {
                float jump = (float)Math.Abs(Math.Sin(t * Math.PI * Math.Max(1, numJumps))) * jumpPower;
                target.position = Vector3.Lerp(start, endValue, t) + Vector3.up * jump;
            }, 1f, duration).SetEase(Ease.Linear);
            move.startup += () => start = target.position;
            return DOTween.Sequence().Append(move).SetTarget(target);
        }

        /// <summary>DOJump in local space.</summary>
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 start = default;
            var move = DOTween.To(() => 0f, t =>
            {
                float jump = (float)Math.Abs(Math.Sin(t * Math.PI * Math.Max(1, numJumps))) * jumpPower;
                target.localPosition = Vector3.Lerp(start, endValue, t) + Vector3.up * jump;
            }, 1f, duration).SetEase(Ease.Linear);
            move.startup += () => start = target.localPosition;
            return DOTween.Sequence().Append(move).SetTarget(target);
        }

        /// <summary>Moves through the waypoints in order, at constant speed along the path.</summary>
        public static TweenerCore<float> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            Vector3[] points = null;
            float[] lengths = null;
            var tween = DOTween.To(() => 0f, t =>
            {
                // pathType, pathMode, resolution and gizmoColor are ignored here, so the path is
                // always straight segments, unlike DOTween, which curves it for CatmullRom and
                // CubicBezier.
                float distance = t * lengths[lengths.Length - 1];
                int i = 1;
                while (i < points.Length - 1 && lengths[i] < distance) i++;
                float segment = lengths[i] - lengths[i - 1];
                target.position = Vector3.Lerp(points[i - 1], points[i], segment <= 0f ? 1f : (distance - lengths[i - 1]) / segment);
            }, 1f, duration).SetTarget(target);
            tween.startup += () =>
            {
                points = new[] { target.position }.Concat(path).ToArray();
                lengths = new float[points.Length];
                for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
                if (tween.isSpeedBased && lengths[lengths.Length - 1] > 0f) tween.duration = lengths[lengths.Length - 1] / duration;
            };
            return tween;
        }

        public static TweenerCore<float> DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).SetTarget(target);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
