/*
 * Writes every log call straight to one file, appending a line stamped with the UTC time in
 * round-trip format and the level in brackets; the overloads differ only in the level tag.
 */
using System;
using System.IO;
using Bridavia.Services;

namespace Bridavia
{
    /// <summary>
    /// Appends each line, with its time and level, to a log file under persistentDataPath.
    /// </summary>
    public class InFileLogProvider : ILogService
    {
        private readonly string path;

        public InFileLogProvider(string path)
        {
            this.path = path;
        }

        public void Debug(string message) => Write("Debug", message);
        /// <summary>
        /// The message is formatted here, so a format string that does not match args throws before
        /// anything is written.
        /// </summary>
        public void Debug(string format, params object[] args) => Debug(string.Format(format, args));
        public void Info(string message) => Write("Info", message);
        public void Notice(string message) => Write("Notice", message);
        public void Warning(string message) => Write("Warning", message);
        public void Error(string message) => Write("Error", message);

        private void Write(string level, string message)
        {
            File.AppendAllText(path, $"{DateTime.UtcNow:o} [{level}] {message}{Environment.NewLine}");
        }
    }
}
