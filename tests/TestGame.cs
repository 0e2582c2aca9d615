using System;
using System.Collections.Generic;
using System.IO;
using RSG;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, as a new process of the player would, with its own data folder.
/// </summary>
public abstract class TestGame : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    protected readonly List<string> log = new List<string>();

    protected TestGame()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
        Application.logMessageReceived += OnLog;
        Boot();
    }

    /// <summary>Drops every object and service, then boots again over the same data folder.</summary>
    protected void Boot()
    {
        Engine.Reset();
        // A new process starts with no slot marked unsaveable (the save panel marks its extra slot
        // in a static set that outlives the services).
        ((HashSet<int>)typeof(SaveSlotProvider).GetField("slotsWithoutSaving", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
        Engine.Boot("InitialScreen");
    }

    void OnLog(string condition, string stackTrace, LogType type) => log.Add(condition);

    protected static T Value<T>(IPromise<T> promise)
    {
        T result = default;
        Exception error = null;
        promise.Then(v => result = v, e => error = e);
        if (error != null) throw error;
        return result;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Engine.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
