// Stand-in for the Unity engine's web requests (UnityWebRequest, UnityWebRequestTexture,
// DownloadHandler, DownloadHandlerTexture): there is no network here, so a request for a local file (a path or a
// file:// address) reads it and succeeds with a blank texture named after the file when it holds
// an image, and any other address ends in a connection error. The operation is done when sent; a
// coroutine waiting on it resumes on the next frame.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        public string url { get; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public bool isDone => result != Result.InProgress;
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        internal Texture2D texture;

        internal UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
            if (!url.Contains("://") || url.StartsWith("file://"))
            {
                texture = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(path) };
                if (!File.Exists(path))
                {
                    result = Result.ConnectionError;
                    error = "Cannot read file " + path;
                }
                else if (!texture.LoadImage(File.ReadAllBytes(path)))
                {
                    result = Result.DataProcessingError;
                    error = "No image in " + path;
                }
                else
                    result = Result.Success;
            }
            else
            {
                result = Result.ConnectionError;
                error = "Cannot resolve destination host";
            }
            var operation = new UnityWebRequestAsyncOperation(this);
            operation.Complete();
            return operation;
        }

        public void Dispose() { }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; }

        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri);
    }

    public static class DownloadHandlerTexture
    {
        public static Texture2D GetContent(UnityWebRequest www) => www.texture;
    }
}
