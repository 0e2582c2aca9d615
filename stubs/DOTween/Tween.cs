// Stand-in for DOTween (DG.Tweening): working replacement. Tweens and sequences advance on the
// Engine frame loop's scaled or unscaled time, with eases, delays, loops (Restart, Yoyo), relative
// and From values, callbacks, Kill/Complete and ids.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DG.Tweening
{
    /// <summary>
    /// Each tween keeps its own elapsed time. Update uses up the delay first, then Goto maps the
    /// time to a loop and a position, applies it and fires callbacks, and kills the tween at the
    /// end unless a sequence owns it. A sequence drives its children through Goto from its own
    /// eased time.
    /// </summary>
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom, CubicBezier }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D, Full }
    public enum UpdateType { Normal, Late, Fixed, Manual }

    public abstract class Tween
    {
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative;
        internal bool isIndependentUpdate;
        internal bool isSpeedBased;
        internal bool playing = true;
        internal bool killed;
        internal bool started;
        internal bool completed;
        internal bool inSequence;
        internal int createdFrame = UnityEngine.Time.frameCount;
        float delayElapsed;
        float elapsed;

        public object id;
        public object target;
        public float timeScale = 1f;
        public TweenCallback onComplete, onUpdate, onKill, onStart, onPlay;

        /// <summary>Start values are taken when the tween first runs, after its delay.</summary>
        internal virtual void Startup() { }
        internal abstract void Apply(float position, int loop);
        internal float LoopsDuration => loops < 0 ? duration : duration * loops;
        internal float FullDuration => delay + LoopsDuration;

        internal void Update(float deltaTime)
        {
            if (!playing || killed) return;
            if (delayElapsed < delay)
            {
                delayElapsed += deltaTime;
                if (delayElapsed < delay) return;
                deltaTime = delayElapsed - delay;
            }
            Goto(elapsed + deltaTime, true);
        }

        /// <summary>Moves to a time after the delay, firing callbacks; completes at the end.</summary>
        internal void Goto(float time, bool fireCallbacks)
        {
            if (!started)
            {
                started = true;
                Startup();
                if (fireCallbacks) onStart?.Invoke();
            }
            elapsed = time;
            bool done = loops >= 0 && elapsed >= LoopsDuration;
            int loop = duration <= 0f ? 0 : (int)Math.Floor(Math.Min(elapsed, done ? LoopsDuration - 1e-6f : elapsed) / duration);
            float position = done ? (duration <= 0f ? 0f : duration) : elapsed - loop * duration;
            if (done && loops > 0) loop = loops - 1;
            // Incremental loops play like Restart here, unlike DOTween, where each loop carries on
            // from the end value of the last one.
            bool backwards = loopType == LoopType.Yoyo && loop % 2 == 1;
            Apply(backwards ? duration - position : position, loop);
            if (fireCallbacks) onUpdate?.Invoke();
            if (done && !completed)
            {
                completed = true;
                if (fireCallbacks) onComplete?.Invoke();
                if (!inSequence) Kill(false);
            }
        }

        internal void Rewind()
        {
            elapsed = delayElapsed = 0f;
            completed = false;
            if (started) Apply(0f, 0);
        }

        // Internal, so the game's calls reach the null-safe extension methods, as in DOTween.
        internal void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && !completed) Goto(LoopsDuration, true);
            if (killed) return;
            killed = true;
            DOTween.Remove(this);
            onKill?.Invoke();
        }

        internal void Complete()
        {
            if (!killed && !completed) Goto(LoopsDuration, true);
        }
    }

    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> applyEased;

        internal override void Startup() => startup?.Invoke();
        internal override void Apply(float position, int loop) =>
            applyEased(EaseManager.Evaluate(ease, duration <= 0f ? 1f : position / duration));
    }

    /// <summary>A value tween between a start taken from the getter and an end value.</summary>
    public class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        T startValue, endValue;
        bool fromSet;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
            startup = () =>
            {
                if (fromSet) return;
                startValue = getter();
                if (isRelative) this.endValue = add(startValue, this.endValue);
            };
            applyEased = t => setter(lerp(startValue, this.endValue, t));
        }

        /// <summary>Goes from the given end value back to the current one, jumping there at once.</summary>
        internal void SetFrom()
        {
            var current = getter();
            var from = isRelative ? add(current, endValue) : endValue;
            startValue = from;
            endValue = current;
            fromSet = true;
            setter(from);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float time, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        readonly HashSet<int> fired = new HashSet<int>();
        float lastStart;
        int currentLoop;

        internal Sequence() { ease = Ease.Linear; }

        internal Sequence Add(float time, Tween tween, TweenCallback callback)
        {
            // A killed sequence takes nothing: the tween is left running on its own, as in DOTween.
            if (killed) return this;
            if (tween != null)
            {
                tween.inSequence = true;
                tween.playing = true;
                DOTween.Remove(tween);
            }
            items.Add((time, tween, callback));
            duration = Math.Max(duration, time + (tween?.FullDuration ?? 0f));
            lastStart = time;
            return this;
        }

        public Sequence Append(Tween t) => Add(duration, t, null);
        public Sequence Join(Tween t) => Add(lastStart, t, null);
        public Sequence Insert(float atPosition, Tween t) => Add(atPosition, t, null);
        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback) => Add(duration, null, callback);
        public Sequence InsertCallback(float atPosition, TweenCallback callback) => Add(atPosition, null, callback);
        public Sequence Prepend(Tween t)
        {
            float shift = t.FullDuration;
            for (int i = 0; i < items.Count; i++) items[i] = (items[i].time + shift, items[i].tween, items[i].callback);
            items.Insert(0, (0f, t, null));
            t.inSequence = true;
            DOTween.Remove(t);
            duration += shift;
            return this;
        }
        public Sequence PrependInterval(float interval)
        {
            for (int i = 0; i < items.Count; i++) items[i] = (items[i].time + interval, items[i].tween, items[i].callback);
            duration += interval;
            return this;
        }

        internal override void Apply(float pos, int loop)
        {
            if (loop != currentLoop)
            {
                currentLoop = loop;
                fired.Clear();
                foreach (var item in items) item.tween?.Rewind();
            }
            float eased = duration <= 0f ? pos : EaseManager.Evaluate(ease, pos / duration) * duration;
            foreach (var (item, index) in items.Select((item, index) => (item, index)).OrderBy(p => p.item.time))
            {
                if (eased < item.time) continue;
                if (item.tween == null)
                {
                    if (fired.Add(index)) item.callback?.Invoke();
                    continue;
                }
                var child = item.tween;
                if (eased < item.time + child.delay) continue;
                if (child.killed || (child.completed && fired.Contains(index))) continue;
                child.Goto(Math.Min(eased - item.time - child.delay, child.LoopsDuration), true);
                if (child.completed) fired.Add(index);
            }
        }
    }
}
