/*
 * Checks the first-time-user analytics. On a first play, each FTUX id is sent once and in order,
 * the controller leaves the first-time state and firstTime is saved as false. After a persisted
 * reboot no FTUX ids are sent, and the area's component turns itself off.
 */
using System.Linq;
using Bridavia;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class FTUXTests : TestGame
{
    /// <summary>
    /// Returns the "id" parameter of every FTUX analytics event, in the order sent, ignoring other
    /// event names.
    /// </summary>
    static string[] SentFTUX() => Analytics.SentEvents.Where(e => e.name == "FTUX").Select(e => (string)e.parameters["id"]).ToArray();

    /// <summary>The objects a scene holds: the FTUX controller and a trigger area for leaving the bed.</summary>
    static GameObject BuildScene()
    {
        new GameObject("FTUX").AddComponent<FTUXController>();
        var area = new GameObject("LeaveBed");
        // FromJsonOverwrite fills the component's serialized eventType field the way data saved in
        // a scene would.
        JsonUtility.FromJsonOverwrite("{\"eventType\":\"LeaveBed\"}", area.AddComponent<FTUXComponent>());
        area.AddComponent<FTUXArea>();
        Engine.Frame();
        return area;
    }

    [Fact]
    public void TheFirstPlaySendsEachFTUXEventOnce()
    {
        // SentEvents is shared between tests, so it is emptied before the scene is built.
        Analytics.SentEvents.Clear();
        var area = BuildScene();
        var hero = new GameObject("Hero", typeof(Collider2D), typeof(Hero));

        area.SendMessage("OnTriggerEnter2D", hero.GetComponent<Collider2D>());
        // The hero enters the area twice, but "LeaveBed" is expected only once.
        area.SendMessage("OnTriggerEnter2D", hero.GetComponent<Collider2D>());
        Events.Trigger(new E_FTUX { type = FTUXEventTypes.PressPlayInGallery });
        // StartGame is expected first although the test never triggers it, so building the scene
        // sends it. EndingReached sends no id, yet afterwards the state is NotFirstTime and
        // firstTime is saved as false.
        Events.Trigger(new E_FTUX { type = FTUXEventTypes.EndingReached });

        Assert.Equal(new[] { "StartGame", "LeaveBed", "PressPlayInGallery" }, SentFTUX());
        Assert.Equal(FTUXPlayerDataStates.NotFirstTime, FTUXController.State);
        Assert.False(Value(Core.Get<IDataBase>().Load("firstTime", true)));
    }

    [Fact]
    public void AReturningPlayerSendsNoFTUXEvents()
    {
        BuildScene();
        // The scene is built and persisted once before the reboot, and everything after the reboot
        // is expected to behave as for a returning player.
        DatabaseUtils.PersistAllDatabases();
        Boot();
        // Cleared after the reboot, so only events from the second scene are checked.
        Analytics.SentEvents.Clear();

        var area = BuildScene();
        area.GetComponent<FTUXComponent>().TriggerEvent();
        Events.Trigger(new E_FTUX { type = FTUXEventTypes.EndingReached });

        Assert.Empty(SentFTUX());
        // For a returning player, TriggerEvent sends nothing and the component ends up disabled.
        Assert.False(area.GetComponent<FTUXComponent>().enabled);
    }
}
