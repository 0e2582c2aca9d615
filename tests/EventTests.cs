/*
 * Checks the event bus. Each subscription is tied to a GameObject and stops receiving once that
 * object is destroyed, each event type reaches only its own subscribers, and Chain turns one event
 * into another and triggers that one too.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EventTests : TestGame
{
    class E_Hit { public int amount; }
    class E_Score { public int points; }
    class E_Ping { }

    [Fact]
    public void SubscribersReceiveTriggersUntilTheirObjectIsDestroyed()
    {
        var received = new List<int>();
        var listener = new GameObject("listener");
        Events.Subscribe<E_Hit>(listener, e => received.Add(e.amount));

        Events.Trigger(new E_Hit { amount = 3 });
        // Unity destroys objects at the end of a frame, so a frame runs before the second trigger;
        // the value 4 must not be received.
        Object.Destroy(listener);
        Engine.Frame();
        Events.Trigger(new E_Hit { amount = 4 });

        Assert.Equal(new[] { 3 }, received);
    }

    [Fact]
    public void EveryTypeReachesOnlyItsOwnSubscribers()
    {
        int pings = 0, hits = 0;
        var a = new GameObject("a");
        var b = new GameObject("b");
        // This overload takes a handler with no event argument, so one E_Ping reaches both a and
        // b: pings ends at 2, while the E_Hit handler stays at 0.
        Events.Subscribe<E_Ping>(a, () => pings++);
        Events.Subscribe<E_Ping>(b, () => pings++);
        Events.Subscribe<E_Hit>(b, e => hits++);

        Events.Trigger<E_Ping>();

        Assert.Equal(2, pings);
        Assert.Equal(0, hits);
    }

    [Fact]
    public void ChainRetriggersTheConvertedEvent()
    {
        var scores = new List<int>();
        var go = new GameObject("chain");
        Events.Subscribe<E_Score>(go, e => scores.Add(e.points));
        // Worked: E_Hit with amount 2 becomes E_Score with points 2 * 10 = 20.
        Bridavia.Core.Get<IEventService>().Chain<E_Hit, E_Score>(go, hit => new E_Score { points = hit.amount * 10 });
        // The converter is null here, yet E_Ping is still expected to reach the E_Score
        // subscriber, as a score of 0.
        Bridavia.Core.Get<IEventService>().Chain<E_Ping, E_Score>(go, null);

        Events.Trigger(new E_Hit { amount = 2 });
        Events.Trigger<E_Ping>();

        // The scores appear in trigger order: 20 from the converted hit first, then 0 from the
        // ping.
        Assert.Equal(new[] { 20, 0 }, scores);
    }
}
