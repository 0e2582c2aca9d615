/*
 * Backend that always reports connected and at once calls each success callback, handing Retrieve
 * its input back; failure callbacks are never called.
 */
using System;

public class DummyBackEndProvider : IBackEndService
{
    public bool Connected => true;

    public void Connect(Action OnSuccess = null, BackendConnectionErrorDelegate OnFail = null)
    {
        OnSuccess?.Invoke();
    }

    public void Send<T>(T data, Action OnSuccess = null, Action<Exception> OnFail = null)
    {
        OnSuccess?.Invoke();
    }

    public void Retrieve<T>(T data, Action<T> OnSuccess, Action<Exception> OnFail = null)
    {
        OnSuccess?.Invoke(data);
    }
}
