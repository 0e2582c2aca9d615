/*
 * Simulates a backend in process. Each request waits a random unscaled delay, may be dropped by
 * config.simulateLoss, and is then answered by a handler chosen by the request's type. The
 * handlers connect, report life metadata, or apply LifeData commands to a ClientLifeLogic that
 * keeps and saves lives locally. Pending countdowns are held by request ID until they fire.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Bridavia.Services.Bootstrapper;

internal partial class SimulatedBackendProvider : IBackEndService
{
    private readonly InFileBackEndConfig config;
    private readonly Dictionary<Type, Action<object, Action<object>, Action<Exception>>> messages = new Dictionary<Type, Action<object, Action<object>, Action<Exception>>>();
    private readonly ClientLifeLogic lifeLogic = new ClientLifeLogic();
    private readonly Dictionary<int, UnscaledTimeCountdown> delayedRequests = new Dictionary<int, UnscaledTimeCountdown>();
    private int currentRequestID;
    public bool Connected { get; private set; }

    public SimulatedBackendProvider()
    {
        config = Resources.Load<InFileBackEndConfig>("InFileBackEndConfig");
        messages.Add(typeof(LifeMetadata), RetrieveLifeMetadata);
        messages.Add(typeof(LifeData), LifeOperation);
        messages.Add(typeof(ConnectionRequest), Connection);
    }

    public void Connect(Action OnSuccess = null, BackendConnectionErrorDelegate OnFail = null)
    {
        // A failed connection passes the configured retry flag to the caller.
        Send(default(ConnectionRequest), OnSuccess, ex => OnFail?.Invoke(ex, config.shouldRetry));
    }

    public void Send<T>(T data, Action OnSuccess = null, Action<Exception> OnFail = null)
    {
        Execute(data, (T o) => OnSuccess?.Invoke(), OnFail);
    }

    public void Retrieve<T>(T data, Action<T> OnSuccess, Action<Exception> OnFail = null)
    {
        Execute(data, OnSuccess, OnFail);
    }

    private void Execute<T>(T data, Action<T> OnSuccess, Action<Exception> OnFail)
    {
        // IDs increase per request, so each pending countdown has its own key.
        var requestIndex = currentRequestID++;
        var countdown = new UnscaledTimeCountdown
        {
            Target = UnityEngine.Random.Range(config.minResponseDelay, config.maxResponseDelay)
        };
        countdown.OnTimeout += () =>
        {
            try
            {
                // Example: with simulateLoss 0.2, a roll of 0.1 gives 0.2 < 0.1001, which is
                // false, so the message is lost. With 0 nothing is lost, because the right side is
                // at least 0.0001; with 1 everything is lost.
                if (config.simulateLoss < Mathf.Min(UnityEngine.Random.value + 0.0001f, 1))
                {
                    // A type with no handler makes the lookup throw, and that error, like any
                    // thrown by a handler or OnSuccess, reaches OnFail.
                    messages[typeof(T)](data, plainObject => OnSuccess((T)plainObject), OnFail);
                }
                else
                {
                    throw new Exception("Simulated Lost Message");
                }
            }
            catch (Exception e)
            {
                OnFail?.Invoke(e);
            }
            // The entry is removed after success or failure.
            delayedRequests.Remove(requestIndex);
        };
        delayedRequests.Add(requestIndex, countdown);
        countdown.Start();
    }

    private void Connection(object data, Action<object> OnSuccess, Action<Exception> OnFail)
    {
        Connected = true;
        OnSuccess?.Invoke(data);
    }

    private void RetrieveLifeMetadata(object data, Action<object> OnSuccess, Action<Exception> OnFail)
    {
        // The reply is built from the life logic's state at the moment the delayed request fires.
        OnSuccess?.Invoke(new LifeMetadata
        {
            data = lifeLogic.Data,
            max = lifeLogic.Config.maxLife,
            recoveryInterval = lifeLogic.Config.secondsBetweenLives
        });
    }

    private void LifeOperation(object data, Action<object> OnSuccess, Action<Exception> OnFail)
    {
        // Every LifeData command returns the current lives; Decrease and ClaimExtra change them
        // first.
        var lifeData = (LifeData)data;
        switch (lifeData.command)
        {
            case LifeDataCommand.Decrease:
                lifeLogic.Decrease();
                break;
            case LifeDataCommand.ClaimExtra:
                lifeLogic.ClaimExtraLife();
                break;
            default:
                break;
        }
        OnSuccess?.Invoke(lifeLogic.Data);
    }
}
