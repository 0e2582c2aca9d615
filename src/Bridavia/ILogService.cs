namespace Bridavia.Services
{
    /// <summary>
    /// Levels from least to most severe: Debug, Info, Notice, Warning, Error.
    /// </summary>
    public interface ILogService
    {
        void Debug(string message);
        void Debug(string format, params object[] args);
        void Info(string message);
        void Notice(string message);
        void Warning(string message);
        void Error(string message);
    }
}
