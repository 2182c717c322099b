/*
 * Checks that listeners for a key run in the order they were added, get the broadcast value as
 * EventData<string, int>.Data, and stop once removed.
 */
using System.Collections.Generic;
using Elvevex.Events;
using Xunit;

public class EventMessageTests
{
    [Fact]
    public void BoardcastReachesListenersInOrderUntilRemoved()
    {
        var bus = new EventMessage<string>();
        var got = new List<string>();
        EventMessage<string>.MessageHandler first = d => got.Add("1:" + (d as EventData<string, int>).Data);
        EventMessage<string>.MessageHandler second = d => got.Add("2:" + (d as EventData<string, int>).Data);
        bus.AddListener("k", first);
        bus.AddListener("k", second);
        bus.Boardcast("k", 7);
        bus.RemoveListener("k", first);
        bus.Boardcast("k", 8);
        bus.RemoveListener("k", second);
        // With no listener left for the key, the broadcast adds nothing.
        bus.Boardcast("k", 9);
        Assert.Equal(new[] { "1:7", "2:7", "2:8" }, got);
    }
}
