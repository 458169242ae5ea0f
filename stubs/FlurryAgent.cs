// Stand-in for the Flurry analytics plugin's agent, which no registry here serves. It sends nothing:
// it opens a session with the key that it is given, keeps each event logged in it with its
// parameters, and closes the session, and the host can read what it was sent.
using System.Collections.Generic;

public class FlurryAgent
{
    public static readonly FlurryAgent Instance = new FlurryAgent();

    public readonly List<string> SessionKeys = new List<string>();
    public readonly List<KeyValuePair<string, Dictionary<string, string>>> Events =
        new List<KeyValuePair<string, Dictionary<string, string>>>();
    public bool SessionOpen;

    public void onStartSession(string apiKey)
    {
        SessionKeys.Add(apiKey);
        SessionOpen = true;
    }

    public void logEvent(string eventId)
    {
        logEvent(eventId, new Dictionary<string, string>());
    }

    public void logEvent(string eventId, Dictionary<string, string> parameters)
    {
        Events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventId, parameters));
    }

    public void onEndSession()
    {
        SessionOpen = false;
    }
}
