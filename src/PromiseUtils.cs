/*
 * Builds RSG promises that are already resolved or rejected when returned, so handlers attached
 * afterwards run at once.
 */
using System;
using RSG;

/// <summary>
/// Promises that are already settled, for services that answer at once.
/// </summary>
public static class PromiseUtils
{
    public static IPromise CreateDummyPromise()
    {
        var promise = new Promise();
        promise.Resolve();
        return promise;
    }

    /// <summary>
    /// The value is what Then handlers get.
    /// </summary>
    public static IPromise<T> CreateDummyPromise<T>(T value)
    {
        var promise = new Promise<T>();
        promise.Resolve(value);
        return promise;
    }

    /// <summary>
    /// The given exception is what Catch handlers on the result receive.
    /// </summary>
    public static IPromise CreateDummyPromiseRejected(Exception exception)
    {
        var promise = new Promise();
        promise.Reject(exception);
        return promise;
    }

    public static IPromise<T> CreateDummyPromiseRejected<T>(Exception exception)
    {
        var promise = new Promise<T>();
        promise.Reject(exception);
        return promise;
    }
}
