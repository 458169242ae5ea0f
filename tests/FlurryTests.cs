/*
 * Tests the analytics wrapper. Events reach the agent only after a session starts, a second
 * StartSession opens no second session, and EndSession closes the one that is open.
 */
using System.Collections.Generic;
using Xunit;

public class FlurryTests
{
    [Fact]
    public void EventsReachTheAgentOnlyAfterTheOneSessionStarts()
    {
        FlurryAgent agent = FlurryAgent.Instance;
        // This event is logged before any session and is dropped, not held back for later.
        Flurry.LogEvent("TooEarly");
        Assert.Empty(agent.Events);

        Flurry.StartSession();
        Flurry.LogEventWithParameters("LevelCompleted", new Dictionary<string, string> {{"level", "3"}});
        Flurry.LogEvent("FreezeUsed");
        Flurry.StartSession();
        // Only one session key is recorded, even though StartSession was called twice.
        Assert.Equal(new[] {"YOUR_FLURRY_API_KEY"}, agent.SessionKeys);
        Assert.Equal("LevelCompleted", agent.Events[0].Key);
        Assert.Equal("3", agent.Events[0].Value["level"]);
        Assert.Equal("FreezeUsed", agent.Events[1].Key);

        Flurry.EndSession();
        Assert.False(agent.SessionOpen);
    }
}
