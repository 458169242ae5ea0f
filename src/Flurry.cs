/*
 * Wraps the analytics agent so that a session starts at most once and events are skipped until it
 * has.
 */
using System.Collections.Generic;

public static class Flurry
{
    private const string FlurryKeyAndroid = "YOUR_FLURRY_API_KEY";

    private static bool _isInitialized;

    public static void StartSession()
    {
        if (_isInitialized)
        {
            return;
        }
        FlurryAgent.Instance.onStartSession(FlurryKeyAndroid);
        _isInitialized = true;
    }

    public static void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
    {
        if (!_isInitialized)
        {
            return;
        }
        FlurryAgent.Instance.logEvent(eventName, parameters);
    }

    public static void LogEvent(string eventName)
    {
        if (!_isInitialized)
        {
            return;
        }
        FlurryAgent.Instance.logEvent(eventName);
    }

    /// <summary>
    /// Ending does not clear _isInitialized, so later StartSession calls do nothing and events keep
    /// being forwarded.
    /// </summary>
    public static void EndSession()
    {
        if (!_isInitialized)
        {
            return;
        }
        FlurryAgent.Instance.onEndSession();
    }
}
