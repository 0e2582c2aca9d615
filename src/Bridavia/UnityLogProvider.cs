using Bridavia.Services;

namespace Bridavia
{
    /// <summary>
    /// Writes to the Unity log: warnings and errors at their own level, the rest as plain logs.
    /// </summary>
    public class UnityLogProvider : ILogService
    {
        public void Debug(string message) => UnityEngine.Debug.Log("[Debug] " + message);
        public void Debug(string format, params object[] args) => Debug(string.Format(format, args));
        public void Info(string message) => UnityEngine.Debug.Log("[Info] " + message);
        public void Notice(string message) => UnityEngine.Debug.Log("[Notice] " + message);
        public void Warning(string message) => UnityEngine.Debug.LogWarning(message);
        public void Error(string message) => UnityEngine.Debug.LogError(message);
    }
}
