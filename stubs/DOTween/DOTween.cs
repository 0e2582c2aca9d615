// Stand-in for DOTween (DG.Tweening): working replacement. DOTween keeps the playing tweens and a
// hidden component that advances them every frame (unscaled time for SetUpdate(true)).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Keeps every tween in one static list. The first Add creates a hidden object that survives
    /// scene loads, and its component calls Update once a frame. Update steps each tween by the
    /// frame's delta time, unscaled when the tween is independent of time scale, multiplied by that
    /// tween's timeScale. A tween is not stepped in the frame it was created. Kill and Rewind act
    /// on the tweens whose id or target equals the given object.
    /// </summary>
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween) => tweens.Remove(tween);
        internal static void Clear() => tweens.Clear();

        internal static void Update()
        {
            foreach (var tween in tweens.ToList())
                if (tween.createdFrame != Time.frameCount)
                    tween.Update((tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime) * tween.timeScale);
        }

        public static Sequence Sequence() => Add(new Sequence());

        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Add(new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        public static TweenerCore<int> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            Add(new TweenerCore<int>(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t), (a, b) => a + b));
        public static TweenerCore<Vector2> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            Add(new TweenerCore<Vector2>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Add(new TweenerCore<Vector3>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b));
        public static TweenerCore<Color> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Add(new TweenerCore<Color>(getter, setter, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t),
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a)));

        /// <summary>Kills the tweens whose id or target is the given object; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            var matching = tweens.Where(t => Equals(t.id, targetOrId) || Equals(t.target, targetOrId)).ToList();
            foreach (var tween in matching) tween.Kill(complete);
            return matching.Count;
        }

        /// <summary>Sends the tweens whose id or target is the given object back to their start, paused.</summary>
        public static int Rewind(object targetOrId)
        {
            var matching = tweens.Where(t => Equals(t.id, targetOrId) || Equals(t.target, targetOrId)).ToList();
            foreach (var tween in matching) { tween.Rewind(); tween.playing = false; }
            return matching.Count;
        }

        public static int KillAll(bool complete = false)
        {
            var all = tweens.ToList();
            foreach (var tween in all) tween.Kill(complete);
            return all.Count;
        }
    }

    /// <summary>The hidden object that advances every tween once a frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        private void Update() => DOTween.Update();
        private void OnDestroy() => DOTween.Clear();
    }
}
