// Stand-in for the RSG.Promise library (namespace RSG), written for this project.
// It is a working replacement, not an empty stub: promises really settle, run their handlers
// and chain. Only the members the game's scripts use are provided.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RSG
{
    /// <summary>
    /// A promise without a value. It settles once; handlers added before that run in order when it
    /// settles, handlers added later run at once. Everything runs synchronously on the caller's
    /// thread, and nothing is locked, as in a Unity main-thread game.
    /// </summary>
    public class Promise : IPromise
    {
        /// <summary>
        /// Raised when a rejection, or an exception thrown by a Done callback, reaches Done with no
        /// handler. With no listener the exception is written to Console.Error.
        /// </summary>
        public static event EventHandler<ExceptionEventArgs> UnhandledException;

        private bool settled;
        private Exception error;
        private List<Action> handlers = new List<Action>();

        public void Resolve()
        {
            Settle(null);
        }

        public void Reject(Exception ex)
        {
            Settle(ex ?? throw new ArgumentNullException(nameof(ex)));
        }

        public IPromise Then(Action onResolved)
        {
            return Then(onResolved, null);
        }

        public IPromise Then(Action onResolved, Action<Exception> onRejected)
        {
            var result = new Promise();
            Subscribe(
                () =>
                {
                    if (TryRun(onResolved, result.Reject))
                        result.Resolve();
                },
                ex =>
                {
                    if (onRejected == null)
                        result.Reject(ex);
                    else if (TryRun(() => onRejected(ex), result.Reject))
                        result.Resolve();
                });
            return result;
        }

        public IPromise Then(Func<IPromise> onResolved)
        {
            var result = new Promise();
            Subscribe(
                () =>
                {
                    IPromise next = null;
                    if (TryRun(() => next = onResolved(), result.Reject))
                        Forward(next, result);
                },
                result.Reject);
            return result;
        }

        public IPromise<U> Then<U>(Func<IPromise<U>> onResolved)
        {
            var result = new Promise<U>();
            Subscribe(
                () =>
                {
                    IPromise<U> next = null;
                    if (TryRun(() => next = onResolved(), result.Reject))
                        Promise<U>.Forward(next, result);
                },
                result.Reject);
            return result;
        }

        /// <summary>
        /// The returned promise resolves when this one resolves, or after onRejected has handled
        /// the rejection.
        /// </summary>
        public IPromise Catch(Action<Exception> onRejected)
        {
            return Then(() => { }, onRejected);
        }

        /// <summary>
        /// Runs onComplete either way; the returned promise then settles as this one did.
        /// </summary>
        public IPromise Finally(Action onComplete)
        {
            var result = new Promise();
            Subscribe(
                () =>
                {
                    if (TryRun(onComplete, result.Reject))
                        result.Resolve();
                },
                ex =>
                {
                    if (TryRun(onComplete, result.Reject))
                        result.Reject(ex);
                });
            return result;
        }

        public void Done()
        {
            Done(null, null);
        }

        public void Done(Action onResolved)
        {
            Done(onResolved, null);
        }

        public void Done(Action onResolved, Action<Exception> onRejected)
        {
            Subscribe(
                () =>
                {
                    if (onResolved != null)
                        TryRun(onResolved, e => ReportUnhandled(this, e));
                },
                ex =>
                {
                    if (onRejected == null)
                        ReportUnhandled(this, ex);
                    else
                        TryRun(() => onRejected(ex), e => ReportUnhandled(this, e));
                });
        }

        public static IPromise Resolved()
        {
            var promise = new Promise();
            promise.Resolve();
            return promise;
        }

        public static IPromise Rejected(Exception ex)
        {
            var promise = new Promise();
            promise.Reject(ex);
            return promise;
        }

        public static IPromise All(params IPromise[] promises)
        {
            return All((IEnumerable<IPromise>)promises);
        }

        /// <summary>
        /// Resolves when every promise has resolved; rejects with the first rejection.
        /// </summary>
        public static IPromise All(IEnumerable<IPromise> promises)
        {
            var list = promises.ToList();
            var result = new Promise();
            int remaining = list.Count;
            if (remaining == 0)
                result.Resolve();
            foreach (var promise in list)
            {
                promise.Then(
                    () =>
                    {
                        remaining--;
                        if (remaining == 0 && !result.settled)
                            result.Resolve();
                    },
                    ex =>
                    {
                        if (!result.settled)
                            result.Reject(ex);
                    });
            }
            return result;
        }

        public static IPromise Race(params IPromise[] promises)
        {
            return Race((IEnumerable<IPromise>)promises);
        }

        /// <summary>
        /// Settles as the first of the promises to settle.
        /// </summary>
        public static IPromise Race(IEnumerable<IPromise> promises)
        {
            var list = promises.ToList();
            if (list.Count == 0)
                throw new ArgumentException("Race needs at least one promise.", nameof(promises));
            var result = new Promise();
            foreach (var promise in list)
            {
                promise.Then(
                    () =>
                    {
                        if (!result.settled)
                            result.Resolve();
                    },
                    ex =>
                    {
                        if (!result.settled)
                            result.Reject(ex);
                    });
            }
            return result;
        }

        public static IPromise Sequence(params Func<IPromise>[] steps)
        {
            return Sequence((IEnumerable<Func<IPromise>>)steps);
        }

        /// <summary>
        /// Starts each step only after the previous one resolved; stops at the first rejection.
        /// </summary>
        public static IPromise Sequence(IEnumerable<Func<IPromise>> steps)
        {
            IPromise chain = Resolved();
            foreach (var step in steps)
            {
                chain = chain.Then(step);
            }
            return chain;
        }

        /// <summary>
        /// Runs action; if it throws, passes the exception to onError and returns false.
        /// </summary>
        internal static bool TryRun(Action action, Action<Exception> onError)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception ex)
            {
                onError(ex);
                return false;
            }
        }

        internal static void ReportUnhandled(object sender, Exception ex)
        {
            var handler = UnhandledException;
            if (handler != null)
                handler(sender, new ExceptionEventArgs(ex));
            else
                Console.Error.WriteLine("Unhandled promise rejection: " + ex);
        }

        internal static void Forward(IPromise next, Promise result)
        {
            if (next == null)
                result.Reject(new InvalidOperationException("A Then callback returned null instead of a promise."));
            else
                next.Then(result.Resolve, result.Reject);
        }

        private void Settle(Exception ex)
        {
            if (settled)
                throw new InvalidOperationException("The promise is already " + (error == null ? "resolved." : "rejected."));
            settled = true;
            error = ex;
            var pending = handlers;
            handlers = null;
            foreach (var handler in pending)
            {
                handler();
            }
        }

        private void Subscribe(Action onResolved, Action<Exception> onRejected)
        {
            Action handler = () =>
            {
                if (error == null)
                    onResolved();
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
