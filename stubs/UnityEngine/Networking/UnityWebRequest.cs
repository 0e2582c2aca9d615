// Stand-in for the Unity engine's UnityWebRequest: plain stand-in with no network. A sent request
// ends at once with a connection error, so the callers' error path runs.
using System;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public string url { get; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public AsyncOperation SendWebRequest()
        {
            error = "Cannot connect to destination host";
            var operation = new AsyncOperation();
            operation.Complete();
            return operation;
        }

        public void Dispose() { }
    }
}
