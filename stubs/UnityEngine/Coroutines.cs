// Stand-in for the Unity engine (coroutines and yield instructions): working, driven by the Engine
// frame loop. Nested IEnumerators, Coroutine handles, WaitForSeconds(Realtime), WaitUntil/WaitWhile
// and AsyncOperation are waited on as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// Ready has no case of its own for WaitForFixedUpdate. It resumes in the next frame's ordinary
    /// coroutine pass, not right after FixedUpdate as in Unity.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        float resumeTime;
        int yieldFrame;

        internal readonly MonoBehaviour owner;
        internal IEnumerator Root { get; }
        internal string MethodName { get; set; }
        internal bool Done { get; private set; }
        internal bool AtEndOfFrame => waitingOn is WaitForEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            Root = routine;
            stack.Push(routine);
        }

        internal void Stop() => Done = true;

        internal bool Ready(bool endOfFrame)
        {
            switch (waitingOn)
            {
                case null: return Time.frameCount > yieldFrame;
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return Time.time >= resumeTime;
                case Coroutine c: return c.Done;
                case AsyncOperation op: return op.isDone;
                case IEnumerator e: return !e.MoveNext();
                default: return Time.frameCount > yieldFrame;
            }
        }

        /// <summary>Runs the routine until its next yield that has to wait.</summary>
        internal void Step()
        {
            while (!Done)
            {
                var top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    if (stack.Count == 0) Done = true;
                    continue;
                }
                var current = top.Current;
                yieldFrame = Time.frameCount;
                if (current is CustomYieldInstruction custom)
                {
                    if (!custom.keepWaiting) continue;
                    waitingOn = custom;
                }
                else if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                else if (current is WaitForSeconds wait)
                {
                    resumeTime = Time.time + wait.seconds;
                    waitingOn = wait;
                }
                else waitingOn = current;
                return;
            }
        }
    }
}
