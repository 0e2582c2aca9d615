/*
 * Contract for a backend link: a Connected flag, Connect, and typed Send and Retrieve calls that
 * report results through callbacks. Failure callbacks are optional, and so is Send's success
 * callback.
 */
using System;

public interface IBackEndService
{
    bool Connected { get; }

    void Connect( Action OnSuccess=null, BackendConnectionErrorDelegate OnFail=null);
    void Send<T>( T data, Action OnSuccess = null, Action<Exception> OnFail = null );
    void Retrieve<T>( T data, Action<T> OnSuccess, Action<Exception> OnFail = null );
}
