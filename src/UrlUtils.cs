using System;
using System.Collections;
using RSG;
using UnityEngine;
using UnityEngine.Networking;

public static class UrlUtils
{
    /// <summary>
    /// Downloads the JSON at the url on the runner's coroutines and reads it as T; a failed
    /// download rejects the promise.
    /// </summary>
    public static IPromise<T> GetResource<T>(string url, MonoBehaviour runner)
    {
        var promise = new Promise<T>();
        runner.StartCoroutine(Download(url, promise));
        return promise;
    }

    private static IEnumerator Download<T>(string url, Promise<T> promise)
    {
        using (var request = UnityWebRequest.Get(url))
        {
            yield return request.SendWebRequest();
            if (!string.IsNullOrEmpty(request.error))
            {
                promise.Reject(new Exception(url + ": " + request.error));
            }
            else
            {
                promise.Resolve(JsonUtility.FromJson<T>(request.downloadHandler.text));
            }
        }
    }
}
