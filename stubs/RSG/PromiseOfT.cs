// Stand-in for the RSG.Promise library (namespace RSG), written for this project.
// It is a working replacement, not an empty stub: promises really settle, run their handlers
// and chain. Only the members the game's scripts use are provided.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RSG
{
    /// <summary>
    /// A promise of a value of type T, with the same rules as <see cref="Promise"/>.
    /// </summary>
    public class Promise<T> : IPromise<T>
    {
        private bool settled;
        private T value;
        private Exception error;
        private List<Action> handlers = new List<Action>();

        public void Resolve(T value)
        {
            Settle(value, null);
        }

        public void Reject(Exception ex)
        {
            Settle(default, ex ?? throw new ArgumentNullException(nameof(ex)));
        }

        public IPromise Then(Action<T> onResolved)
        {
            return Then(onResolved, null);
        }

        public IPromise Then(Action<T> onResolved, Action<Exception> onRejected)
        {
            var result = new Promise();
            Subscribe(
                v =>
                {
                    if (Promise.TryRun(() => onResolved(v), result.Reject))
                        result.Resolve();
                },
                ex =>
                {
                    if (onRejected == null)
                        result.Reject(ex);
                    else if (Promise.TryRun(() => onRejected(ex), result.Reject))
                        result.Resolve();
                });
            return result;
        }

        public IPromise Then(Func<T, IPromise> onResolved)
        {
            var result = new Promise();
            Subscribe(
                v =>
                {
                    IPromise next = null;
                    if (Promise.TryRun(() => next = onResolved(v), result.Reject))
                        Promise.Forward(next, result);
                },
                result.Reject);
            return result;
        }

        public IPromise<U> Then<U>(Func<T, IPromise<U>> onResolved)
        {
            return Then(onResolved, null);
        }

        /// <summary>
        /// There is no value of type U to go on with after onRejected, so the returned promise
        /// stays rejected with the same exception once onRejected has run.
        /// </summary>
        public IPromise<U> Then<U>(Func<T, IPromise<U>> onResolved, Action<Exception> onRejected)
        {
            var result = new Promise<U>();
            Subscribe(
                v =>
                {
                    IPromise<U> next = null;
                    if (Promise.TryRun(() => next = onResolved(v), result.Reject))
                        Promise<U>.Forward(next, result);
                },
                ex =>
                {
                    if (onRejected == null || Promise.TryRun(() => onRejected(ex), result.Reject))
                        result.Reject(ex);
                });
            return result;
        }

        /// <summary>
        /// The returned promise resolves when this one resolves, or after onRejected has handled
        /// the rejection.
        /// </summary>
        public IPromise Catch(Action<Exception> onRejected)
        {
            return Then(v => { }, onRejected);
        }

        /// <summary>
        /// Runs onComplete either way; the returned promise then settles as this one did.
        /// </summary>
        public IPromise<T> Finally(Action onComplete)
        {
            var result = new Promise<T>();
            Subscribe(
                v =>
                {
                    if (Promise.TryRun(onComplete, result.Reject))
                        result.Resolve(v);
                },
                ex =>
                {
                    if (Promise.TryRun(onComplete, result.Reject))
                        result.Reject(ex);
                });
            return result;
        }

        public void Done()
        {
            Done(null, null);
        }

        public void Done(Action<T> onResolved)
        {
            Done(onResolved, null);
        }

        public void Done(Action<T> onResolved, Action<Exception> onRejected)
        {
            Subscribe(
                v =>
                {
                    if (onResolved != null)
                        Promise.TryRun(() => onResolved(v), e => Promise.ReportUnhandled(this, e));
                },
                ex =>
                {
                    if (onRejected == null)
                        Promise.ReportUnhandled(this, ex);
                    else
                        Promise.TryRun(() => onRejected(ex), e => Promise.ReportUnhandled(this, e));
                });
        }

        public static IPromise<T> Resolved(T value)
        {
            var promise = new Promise<T>();
            promise.Resolve(value);
            return promise;
        }

        public static IPromise<T[]> All(params IPromise<T>[] promises)
        {
            return All((IEnumerable<IPromise<T>>)promises);
        }

        /// <summary>
        /// Resolves with all the values, in the order of the promises given, once every one has
        /// resolved; rejects with the first rejection.
        /// </summary>
        public static IPromise<T[]> All(IEnumerable<IPromise<T>> promises)
        {
            var list = promises.ToList();
            var result = new Promise<T[]>();
            var values = new T[list.Count];
            int remaining = list.Count;
            if (remaining == 0)
                result.Resolve(values);
            for (int i = 0; i < list.Count; i++)
            {
                int index = i;
                list[i].Then(
                    v =>
                    {
                        values[index] = v;
                        remaining--;
                        if (remaining == 0 && !result.settled)
                            result.Resolve(values);
                    },
                    ex =>
                    {
                        if (!result.settled)
                            result.Reject(ex);
                    });
            }
            return result;
        }

        internal static void Forward(IPromise<T> next, Promise<T> result)
        {
            if (next == null)
                result.Reject(new InvalidOperationException("A Then callback returned null instead of a promise."));
            else
                next.Then(result.Resolve, result.Reject);
        }

        private void Settle(T value, Exception ex)
        {
            if (settled)
                throw new InvalidOperationException("The promise is already " + (error == null ? "resolved." : "rejected."));
            settled = true;
            this.value = value;
            error = ex;
            var pending = handlers;
            handlers = null;
            foreach (var handler in pending)
            {
                handler();
            }
        }

        private void Subscribe(Action<T> onResolved, Action<Exception> onRejected)
        {
            Action handler = () =>
            {
                if (error == null)
                    onResolved(value);
                else
                    onRejected(error);
            };
            if (settled)
                handler();
            else
                handlers.Add(handler);
        }
    }
}
