/*
 * Checks the boot sequence: each core service logs its registration, the database resolves to
 * BinaryFileDatabase, InitialScreen is the active scene and the update hook fires at a steady
 * rate. It also checks that asking for an unregistered service throws with the type's name.
 */
using System;
using Bridavia;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : TestGame
{
    [Fact]
    public void BootRegistersTheServicesAndRunsTheFirstScene()
    {
        foreach (var service in new[] { "ILogService", "UnityService", "IEventService", "IDataBase", "IOptionsDatabase",
            "ISaveSlotService", "ISlotOptionsService", "IMainDatabaseOptionsService", "IGlobalCanvasService", "IResourceService" })
            Assert.Contains(log, line => line.StartsWith("[Info] Registered " + service + ":"));
        Assert.IsType<BinaryFileDatabase>(Core.Get<IDataBase>());
        Assert.Equal("InitialScreen", SceneManager.GetActiveScene().name);

        int updates = 0;
        UnityUtils.Update += () => updates++;
        // Five simulated seconds yield 300 updates, so the engine is expected to tick 60 times per
        // second.
        Engine.Run(5f);
        Assert.Equal(300, updates);
    }

    [Fact]
    public void AnUnregisteredServiceThrowsWithItsName()
    {
        var error = Assert.Throws<InvalidOperationException>(() => Core.Get<IComparable>());
        Assert.Contains("IComparable", error.Message);
    }
}
