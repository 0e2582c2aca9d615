/*
 * Helpers that log PlayFab login and cloud script failures and pass them to callbacks as
 * exceptions. They also copy cloud script log lines into the game's log. Every error path builds
 * an Exception, raises it through ThrowException and hands it to the given delegate. Login
 * failures also tell the caller whether the error code is worth retrying.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

using Bridavia.Services.Bootstrapper;

public static class PlayFabUtils
{
    private const string LOG_MESSAGE_BASE = "Cloud Script \"{0}\":\n{1}";

    private const string DEBUG_LOG_LEVEL = "Debug";
    private const string INFO_LOG_LEVEL = "Info";
    private const string ERROR_LOG_LEVEL = "Error";

    private static Bridavia.Services.ILogService Log => Bridavia.Core.Log;

    public static void LogLoginError(PlayFabError e, BackendConnectionErrorDelegate onFail)
    {
        Bridavia.Core.Log.Error("Playfab login failed.\n" + e.GenerateErrorReport());
        // onFail receives the exception together with the retry decision for this error code.
        ThrowException(new Exception($"Login error!\n{e.Error}"), (ex) => onFail?.Invoke(ex, ShouldRetry(e.Error)));
    }

    public static void LogRetrievingDataError(Exception e, Action<Exception> errorDelegate)
    {
        Bridavia.Core.Log.Error(e.ToString());
        ThrowException(new Exception("Error retrieving data"), errorDelegate);
    }

    public static void LogCloudScriptErrorCall(PlayFabError error, Action<Exception> errorDelegate)
    {
        var message = error.GenerateErrorReport();
        Bridavia.Core.Log.Error(message);
        ThrowException(new Exception(error.Error.ToString()), errorDelegate);
    }

    public static void LogCloudScriptError(string scriptName, ScriptExecutionError error, Action<Exception> errorDelegate)
    {
        var message = $"Cloud script execution error on {scriptName} - {error.Error}: {error.Message}\n{error.StackTrace}\n{error.ToJson()}";
        Bridavia.Core.Log.Error(message);
        ThrowException(new Exception(message), errorDelegate);
    }

    /// <summary>
    /// Consecutive statements at the same level are merged into one message. Example: Info, Info,
    /// Error, Info gives three messages: two Info lines, one Error, one Info. An empty list logs
    /// nothing.
    /// </summary>
    public static void LogCloudScriptExecution(string functionName, List<LogStatement> logs)
    {
        if (logs.Count > 0)
        {
            var currentLogLevel = logs[0].Level;
            var traceBuilder = new StringBuilder();

            for (int i = 0; i < logs.Count; i++)
            {
                var log = logs[i];
                if (currentLogLevel == log.Level)
                {
                    traceBuilder.AppendLine(log.Message);
                }
                else
                {
                    PrintToLog(functionName, currentLogLevel, traceBuilder.ToString());
                    traceBuilder.Clear();
                    currentLogLevel = log.Level;
                    traceBuilder.AppendLine(log.Message);
                }
            }
            PrintToLog(functionName, currentLogLevel, traceBuilder.ToString());
        }
    }

    private static void PrintToLog(string functionName, string logLevel, string message)
    {
        // Levels other than Debug, Info and Error are dropped without logging.
        switch (logLevel)
        {
            case DEBUG_LOG_LEVEL:
                Log.Debug(PrintCloudScriptLog(functionName, message));
                break;
            case INFO_LOG_LEVEL:
                Log.Info(PrintCloudScriptLog(functionName, message));
                break;
            case ERROR_LOG_LEVEL:
                Log.Error(PrintCloudScriptLog(functionName, message));
                break;
        }
    }

    /// <summary>
    /// Only service unavailability, rate or throughput limits and concurrent edits count as
    /// retryable; every other code does not.
    /// </summary>
    private static bool ShouldRetry(PlayFabErrorCode error)
    {
        switch (error)
        {
            case PlayFabErrorCode.ServiceUnavailable:
            case PlayFabErrorCode.DownstreamServiceUnavailable:
            case PlayFabErrorCode.APIConcurrentRequestLimitExceeded:
            case PlayFabErrorCode.ConcurrentEditError:
            case PlayFabErrorCode.APIClientRequestRateLimitExceeded:
            case PlayFabErrorCode.OverLimit:
            case PlayFabErrorCode.DataUpdateRateExceeded:
            case PlayFabErrorCode.DatabaseThroughputExceeded:
                return true;
            default:
                return false;
        }
    }

    private static string PrintCloudScriptLog(string functionName, string trace)
    {
        return string.Format(LOG_MESSAGE_BASE, functionName, trace);
    }

    /// <summary>
    /// Throwing and catching gives the exception a stack trace before the callback sees it. With a
    /// null callback, the exception is dropped.
    /// </summary>
    public static void ThrowException(Exception e, Action<Exception> callback)
    {
        try
        {
            throw e;
        }
        catch (Exception ex)
        {
            callback?.Invoke(ex);
        }
    }

}
