// Stand-in for the RSG.Promise library (namespace RSG), written for this project.
// It is a working replacement, not an empty stub: promises really settle, run their handlers
// and chain. Only the members the game's scripts use are provided.
using System;

namespace RSG
{
    /// <summary>
    /// A promise of an operation that finishes without a value.
    /// </summary>
    public interface IPromise
    {
        IPromise Then(Action onResolved);
        IPromise Then(Action onResolved, Action<Exception> onRejected);
        IPromise Then(Func<IPromise> onResolved);
        IPromise<U> Then<U>(Func<IPromise<U>> onResolved);
        IPromise Catch(Action<Exception> onRejected);
        IPromise Finally(Action onComplete);
        void Done();
        void Done(Action onResolved);
        void Done(Action onResolved, Action<Exception> onRejected);
    }

    /// <summary>
    /// A promise of a value of type T.
    /// </summary>
    public interface IPromise<T>
    {
        IPromise Then(Action<T> onResolved);
        IPromise Then(Action<T> onResolved, Action<Exception> onRejected);
        IPromise Then(Func<T, IPromise> onResolved);
        IPromise<U> Then<U>(Func<T, IPromise<U>> onResolved);
        IPromise<U> Then<U>(Func<T, IPromise<U>> onResolved, Action<Exception> onRejected);
        IPromise Catch(Action<Exception> onRejected);
        IPromise<T> Finally(Action onComplete);
        void Done();
        void Done(Action<T> onResolved);
        void Done(Action<T> onResolved, Action<Exception> onRejected);
    }

    /// <summary>
    /// Carries the exception of a rejection that reached Done without a handler.
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }
}
