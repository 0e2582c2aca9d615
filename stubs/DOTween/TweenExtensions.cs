// Stand-in for DOTween (DG.Tweening): working replacement — the chained settings and controls of
// a tween (SetEase, SetDelay, SetLoops, SetRelative, SetUpdate, SetId, From, On*, Kill, Play...).
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Each setter writes its field straight onto the tween and returns the tween for chaining. The
    /// controls go through the tween's internal Kill, Complete and Rewind and its state flags.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }
        /// <summary>
        /// updateType is ignored here, unlike DOTween, which moves Late, Fixed and Manual tweens in
        /// their own update phase.
        /// </summary>
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.isSpeedBased = isSpeedBased; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }

        /// <summary>The target jumps to the given value now and tweens back to where it was.</summary>
        public static TweenerCore<TValue> From<TValue>(this TweenerCore<TValue> t, bool isRelative = false)
        {
            t.isRelative |= isRelative;
            t.SetFrom();
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static bool IsActive(this Tween t) => t != null && !t.killed;
        public static bool IsPlaying(this Tween t) => t.IsActive() && t.playing && !t.completed;
        public static bool IsComplete(this Tween t) => t != null && t.completed;
        public static float Duration(this Tween t, bool includeLoops = true) => includeLoops ? t.LoopsDuration : t.duration;
        public static void Kill(this Tween t, bool complete = false) => t?.Kill(complete);
        public static void Complete(this Tween t) => t?.Complete();
        /// <summary>The stand-in fires the callbacks on the way in either case.</summary>
        public static void Complete(this Tween t, bool withCallbacks) => t?.Complete();
        public static T Play<T>(this T t) where T : Tween
        {
            if (t.IsActive() && !t.playing) { t.playing = true; t.onPlay?.Invoke(); }
            return t;
        }
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }
        public static void TogglePause(this Tween t) => t.playing = !t.playing;
        public static void Restart(this Tween t) { t.Rewind(); t.playing = true; }
        public static void Rewind(this Tween t) { t.Rewind(); t.playing = false; }
    }
}
