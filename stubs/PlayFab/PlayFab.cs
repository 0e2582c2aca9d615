// Stand-in for the PlayFab SDK (PlayFab): plain stand-in for a game's server. There is no server
// to reach, so every login and cloud-script call ends in a ServiceUnavailable error, delivered on
// the next frame, and the game's error path runs. The title id is read, as the SDK reads it, from
// the PlayFabSharedSettings asset under Resources.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public enum PlayFabErrorCode
    {
        Success = 0,
        ServiceUnavailable,
        DownstreamServiceUnavailable,
        APIConcurrentRequestLimitExceeded,
        ConcurrentEditError,
        APIClientRequestRateLimitExceeded,
        OverLimit,
        DataUpdateRateExceeded,
        DatabaseThroughputExceeded,
    }

    public class PlayFabError
    {
        public string ApiEndpoint;
        public int HttpCode;
        public string HttpStatus;
        public PlayFabErrorCode Error;
        public string ErrorMessage;

        public string GenerateErrorReport() => $"{ApiEndpoint}: {ErrorMessage}";
    }

    /// <summary>The settings asset the SDK keeps under Resources.</summary>
    public class PlayFabSharedSettings : ScriptableObject
    {
        public string TitleId;
    }

    public class PlayFabApiSettings
    {
        public string TitleId;
    }

    public static class PlayFabSettings
    {
        static PlayFabApiSettings settings;

        static PlayFabSettings() => Engine.Resetting += () => settings = null;

        public static PlayFabApiSettings staticSettings =>
            settings ??= new PlayFabApiSettings { TitleId = Resources.Load<PlayFabSharedSettings>("PlayFabSharedSettings")?.TitleId };
    }

    public static class PlayFabClientAPI
    {
        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Unreachable("/Client/LoginWithAndroidDeviceID", errorCallback);

        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback) =>
            Unreachable("/Client/ExecuteCloudScript", errorCallback);

        static void Unreachable(string endpoint, Action<PlayFabError> errorCallback)
        {
            var error = new PlayFabError
            {
                ApiEndpoint = endpoint,
                HttpCode = 503,
                HttpStatus = "ServiceUnavailable",
                Error = PlayFabErrorCode.ServiceUnavailable,
                ErrorMessage = "Cannot connect to the server of title " + PlayFabSettings.staticSettings.TitleId,
            };
            NextFrame.Later(() => errorCallback?.Invoke(error));
        }
    }
}

namespace PlayFab.Json
{
    public static class PlayFabSimpleJson
    {
        public static string SerializeObject(object json) => Newtonsoft.Json.JsonConvert.SerializeObject(json);
    }
}
