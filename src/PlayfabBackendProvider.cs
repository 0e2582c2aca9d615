/*
 * Backend base that logs into PlayFab through the subclass's Login. Send and Retrieve run a cloud
 * script named after the data type, passing the data as its parameter. Results go through
 * PlayFab's JSON serializer and Unity's JsonUtility back into T. Before a successful login, each
 * request fails at once with "Not connected!". Failures reach OnFail as exceptions through
 * PlayFabUtils.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public abstract class PlayfabBackendProvider : IBackEndService
{
    public bool Connected { get; private set; }

    public void Connect(Action OnSuccess = null, BackendConnectionErrorDelegate OnFail = null)
    {
        // Without a TitleId, the call fails at once with no retry flag, and PlayFab is never
        // called.
        if (string.IsNullOrEmpty(PlayFabSettings.staticSettings.TitleId))
        {
            OnFail?.Invoke(new Exception("Playfab TitleId not found"), false);
            return;
        }
        Bridavia.Core.Log.Info("Login Playfab...");
        // Login returns a text naming the identity type used, which is logged after the call.
        var idType = Login(
            result =>
            {
                Connected = true;
                Bridavia.Core.Log.Info("Playfab login successful!");
                OnSuccess?.Invoke();
            },
            error => PlayFabUtils.LogLoginError(error, OnFail)
        );
        Bridavia.Core.Log.Info("Login as " + idType);
    }

    public void Retrieve<T>(T data, Action<T> OnSuccess, Action<Exception> OnFail = null)
    {
        if (Connected)
        {
            ExecuteCloudScriptFunction(data, OnSuccess, OnFail);
        }
        else
        {
            PlayFabUtils.ThrowException(new Exception("Not connected!"), OnFail);
        }
    }

    public void Send<T>(T data, Action OnSuccess = null, Action<Exception> OnFail = null)
    {
        if (Connected)
        {
            // Send runs the same script path as Retrieve and discards the deserialized result.
            ExecuteCloudScriptFunction(data, d => OnSuccess?.Invoke(), OnFail);
        }
        else
        {
            PlayFabUtils.ThrowException(new Exception("Not connected!"), OnFail);
        }
    }

    protected abstract string Login(Action<LoginResult> OnResult, Action<PlayFabError> OnError);

    private void ExecuteCloudScriptFunction<T>(T data, Action<T> onSuccess, Action<Exception> onFail)
    {
        PlayFabClientAPI.ExecuteCloudScript(GetCloudScriptRequest(data), (result) => OnExecutionComplete(result, onSuccess, onFail),
          (error) => PlayFabUtils.LogCloudScriptErrorCall(error, onFail));
    }

    private void OnExecutionComplete<T>(ExecuteCloudScriptResult result, Action<T> onSuccess, Action<Exception> onFail)
    {
        PlayFabUtils.LogCloudScriptExecution(result.FunctionName, result.Logs);

        // A non-null Error means the script ran but failed. A result that cannot be turned into T
        // also goes to onFail.
        if (result.Error == null)
        {
            try
            {
                onSuccess?.Invoke(DeserializeData<T>(result.FunctionResult));
            }
            catch (Exception e)
            {
                PlayFabUtils.LogRetrievingDataError(e, onFail);
            }
        }
        else
        {
            PlayFabUtils.LogCloudScriptError(result.FunctionName, result.Error, onFail);
        }
    }

    private T DeserializeData<T>(object data)
    {
        // The untyped FunctionResult is turned back into JSON text so JsonUtility can fill T's
        // fields from it.
        string rawJson = PlayFab.Json.PlayFabSimpleJson.SerializeObject(data);
        Bridavia.Core.Log.Debug("Retrieved from back-end: " + rawJson);
        return JsonUtility.FromJson<T>(rawJson);
    }

    private ExecuteCloudScriptRequest GetCloudScriptRequest<T>(T data)
    {
        // typeof(T) prints the full type name, so LifeData in the global namespace calls
        // LifeDataScript.
        return new ExecuteCloudScriptRequest
        {
            FunctionName = $"{typeof(T)}Script",
            FunctionParameter = data
        };
    }
}
